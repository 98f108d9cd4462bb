// Stand-in for Unity's Input: one mouse button / touch and key presses, set by the host before the frames it affects.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool hostHeld;
		static Vector3 hostPosition;
		static HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
		static bool held, wasHeld;
		static Vector3 position, lastPosition;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		// The mouse state for the next frames; GetMouseButtonDown/Up come from the change between frames.
		public static void Host_SetMouse(bool held, Vector3 position)
		{
			hostHeld = held;
			hostPosition = position;
		}

		// GetKeyDown(key) is true during the next frame only.
		public static void Host_PressKey(KeyCode key) { hostKeys.Add(key); }

		internal static void BeginFrame()
		{
			wasHeld = held;
			lastPosition = position;
			held = hostHeld;
			position = hostPosition;
			keys = hostKeys;
			hostKeys = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			hostHeld = held = wasHeld = false;
			hostPosition = position = lastPosition = Vector3.zero;
			hostKeys = new HashSet<KeyCode>();
			keys = new HashSet<KeyCode>();
		}

		public static Vector3 mousePosition { get { return position; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		/// <summary>
		/// A held mouse also counts as a touch here, while in Unity the mouse produces no touches.
		/// </summary>
		public static int touchCount { get { return held || wasHeld ? 1 : 0; } }

		/// <summary>
		/// The index is ignored, so every index gives the one simulated touch, while Unity throws
		/// for an index at or past touchCount.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			var t = new Touch { fingerId = 0, position = position, deltaPosition = wasHeld ? (Vector2)(position - lastPosition) : Vector2.zero };
			if (!wasHeld)
				t.phase = TouchPhase.Began;
			else if (!held)
				t.phase = TouchPhase.Ended;
			else
				t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
			return t;
		}
	}
}
