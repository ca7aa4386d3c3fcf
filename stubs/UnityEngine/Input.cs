// Stand-in for the Unity engine (the host, not rebuilt): keys, mouse and touches, set by the example
// host each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static bool mouseDown, mouseUp;
		static Touch[] frameTouches = new Touch[0];

		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		/// <summary>In pixels, origin bottom-left.</summary>
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

		/// <summary>Host: the key goes down this frame.</summary>
		public static void Press(KeyCode key) { down.Add(key); }
		/// <summary>Host: the key stays held (or is let go) from this frame on.</summary>
		public static void Hold(KeyCode key, bool on)
		{
			if (on) held.Add(key); else held.Remove(key);
		}
		/// <summary>Host: the mouse button goes down and up at x, y (origin bottom-left) this frame.</summary>
		public static void Click(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			mouseDown = mouseUp = true;
		}
		/// <summary>Host: the touches of this frame.</summary>
		public static void SetTouches(params Touch[] t) { frameTouches = t; }

		internal static void EndFrame()
		{
			down.Clear();
			mouseDown = mouseUp = false;
			frameTouches = new Touch[0];
		}
	}
}
