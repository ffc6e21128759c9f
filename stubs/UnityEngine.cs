// Stand-in for the Unity engine, which is the host and is not rebuilt: only the members that the
// game's scripts and the example call, with a frame loop of its own (Frames) in place of Unity's
// player loop. No renderer, no sound device and no asset files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A point, direction or scale in three axes.</summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	}

	/// <summary>An object of the scene: a name, a transform and the components on it.</summary>
	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(new RectTransform());
			Frames.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>() { return Frames.objects.Where(o => o.transform.IsChildOf(transform)).SelectMany(o => o.GetComponents<T>()).ToArray(); }
		public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		/// <summary>Calls the named method, public or private, on every script of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				behaviour.Call(methodName);
			}
		}

		/// <summary>"/Root/Child/..." walks down from a root object; a plain name matches any object.</summary>
		public static GameObject Find(string name)
		{
			if (!name.StartsWith("/")) {
				return Frames.objects.Find(o => o.name == name);
			}
			GameObject found = null;
			foreach (string part in name.Substring(1).Split('/')) {
				Transform parent = found == null ? null : found.transform;
				found = Frames.objects.Find(o => o.name == part && o.transform.parent == parent);
				if (found == null) {
					break;
				}
			}
			return found;
		}
	}

	/// <summary>Anything that sits on a GameObject.</summary>
	public class Component
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	/// <summary>Place, scale and parent of an object; positions are kept as given.</summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;
		public Vector3 localScale = Vector3.one;

		public bool IsChildOf(Transform ancestor)
		{
			for (Transform t = this; t != null; t = t.parent) {
				if (t == ancestor) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>The transform of a UI object; here every object has one.</summary>
	public class RectTransform : Transform { }

	/// <summary>A script: Awake on AddComponent, Start before its first Update, Update every frame.</summary>
	public class MonoBehaviour : Component
	{
		internal bool started, destroyed;

		public void Invoke(string methodName, float time)
		{
			Frames.invokes.Add((this, methodName, Time.time + time));
		}

		internal void Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>A new root object with copies of the original's components.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.components.Clear();
			foreach (Component component in original.components) {
				copy.Attach(component.Copy());
			}
			copy.transform.parent = null;
			return copy;
		}

		public static void Destroy(GameObject obj)
		{
			if (obj == null) {
				return;
			}
			foreach (GameObject o in Frames.objects.Where(o => o.transform.IsChildOf(obj.transform)).ToList()) {
				Frames.objects.Remove(o);
				foreach (MonoBehaviour behaviour in o.GetComponents<MonoBehaviour>()) {
					Destroy(behaviour);
				}
			}
		}

		public static void Destroy(Component component)
		{
			component.gameObject.components.Remove(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				behaviour.destroyed = true;
				behaviour.Call("OnDestroy");
			}
		}

		public static void DontDestroyOnLoad(GameObject target) { Frames.kept.Add(target); }
	}

	/// <summary>The stand-in's own frame loop: runs Start, Update and due Invokes, a frame at a time.</summary>
	public static class Frames
	{
		public const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> kept = new List<GameObject>();
		internal static List<(MonoBehaviour target, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static int frameCount;

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
				Step();
			}
		}

		public static void Step()
		{
			frameCount++;
			Time.deltaTime = FrameTime;
			Time.time = frameCount * FrameTime;
			List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started && !behaviour.destroyed) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.destroyed) {
					behaviour.Call("Update");
				}
			}
			foreach (var invocation in invokes.Where(i => i.time <= Time.time + FrameTime / 2).ToList()) {
				invokes.Remove(invocation);
				if (!invocation.target.destroyed) {
					invocation.target.Call(invocation.methodName);
				}
			}
		}
	}

	/// <summary>Frame timing, set by the frame loop.</summary>
	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	/// <summary>Random numbers; Range with ints leaves out its upper bound.</summary>
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	/// <summary>A loaded asset; with no asset files, a blank placeholder named by its path.</summary>
	public class Asset
	{
		public string name;
	}

	/// <summary>A picture asset.</summary>
	public class Sprite : Asset { }

	/// <summary>A sound asset.</summary>
	public class AudioClip : Asset { }

	/// <summary>Loads assets by their resources path.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Asset, new() { return new T { name = path }; }
	}

	/// <summary>Draws a sprite in the world.</summary>
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	/// <summary>Plays an object's animation; speed 0 holds it.</summary>
	public class Animator : Component
	{
		public float speed = 1;
	}

	/// <summary>Plays clips; with no sound device it keeps and prints what plays.</summary>
	public class AudioSource : Component
	{
		public static List<string> played = new List<string>();
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play() { isPlaying = true; Report("play " + clip.name); }
		public void Stop() { isPlaying = false; Report("stop " + clip.name); }
		public void PlayOneShot(AudioClip oneShot) { Report("play " + oneShot.name); }

		static void Report(string line)
		{
			played.Add(line);
			Debug.Log("[sound] " + line);
		}
	}

	/// <summary>The scene's camera; with no renderer a screen point is the world point.</summary>
	public class Camera : Component
	{
		public static Camera main { get { return Frames.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	/// <summary>The pointer, set by whoever drives the scene.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
	}

	/// <summary>Logs to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
