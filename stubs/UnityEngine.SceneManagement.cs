// Stand-in for Unity's scene loading, which comes with the engine: there are no scene files, so
// whoever drives the stand-in builds a scene's objects when sceneLoaded names it.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	/// <summary>A loaded scene.</summary>
	public struct Scene
	{
		public string name;
	}

	public enum LoadSceneMode { Single }

	/// <summary>Replaces the current scene's objects, keeping those marked DontDestroyOnLoad.</summary>
	public static class SceneManager
	{
		static Scene activeScene;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return activeScene; }

		public static void LoadScene(string sceneName)
		{
			foreach (GameObject o in Frames.objects.Where(o => o.transform.parent == null && !Frames.kept.Contains(o)).ToList()) {
				MonoBehaviour.Destroy(o);
			}
			activeScene = new Scene { name = sceneName };
			sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
		}
	}
}
