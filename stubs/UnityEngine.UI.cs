// Stand-in for Unity's UI and event types, which come with the engine: only the members that the
// game's scripts and the example call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>A list of listeners called together.</summary>
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>A clickable UI element.</summary>
	public class Button : Component
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	/// <summary>A UI picture; fillAmount is the share of it shown.</summary>
	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1;

		public void SetNativeSize() { }
	}
}
