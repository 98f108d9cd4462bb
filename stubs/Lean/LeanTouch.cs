// Replacement for Lean Touch (old Lean namespace): raises the finger events from UnityEngine.Input inside Engine.Step, before Update.
using System;
using UnityEngine;

namespace Lean
{
	public class LeanFinger
	{
		public Vector2 ScreenPosition;
		internal Vector2 StartScreenPosition;
		internal float StartTime;

		// There is no UI raycasting, so a finger is never over the GUI.
		public bool IsOverGui { get { return false; } }
	}

	public static class LeanTouch
	{
		// As Lean's defaults: a tap is released within 0.2 s (unscaled) and moved less than 50 pixels.
		const float TapThreshold = 0.2f;
		const float SwipeThreshold = 50f;

		public static Action<LeanFinger> OnFingerDown;
		public static Action<Vector2> OnSoloDrag;
		public static Action<LeanFinger> OnFingerTap;
		public static Action<LeanFinger> OnFingerUp;

		static LeanFinger finger;

		internal static void Tick()
		{
			Vector2 pos = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				finger = new LeanFinger { ScreenPosition = pos, StartScreenPosition = pos, StartTime = Time.realtimeSinceStartup };
				Raise(OnFingerDown, finger);
			}
			else if (Input.GetMouseButton(0) && finger != null)
			{
				Vector2 delta = pos - finger.ScreenPosition;
				finger.ScreenPosition = pos;
				if (delta != Vector2.zero && OnSoloDrag != null)
				{
					try
					{
						OnSoloDrag(delta);
					}
					catch (Exception e)
					{
						Engine.Report(e);
					}
				}
			}
			else if (Input.GetMouseButtonUp(0) && finger != null)
			{
				LeanFinger f = finger;
				finger = null;
				f.ScreenPosition = pos;
				if (Time.realtimeSinceStartup - f.StartTime <= TapThreshold + 1e-4f && (pos - f.StartScreenPosition).magnitude < SwipeThreshold)
					Raise(OnFingerTap, f);
				Raise(OnFingerUp, f);
			}
		}

		static void Raise(Action<LeanFinger> handlers, LeanFinger f)
		{
			if (handlers == null)
				return;
			try
			{
				handlers(f);
			}
			catch (Exception e)
			{
				Engine.Report(e);
			}
		}

		internal static void Reset()
		{
			OnFingerDown = null;
			OnSoloDrag = null;
			OnFingerTap = null;
			OnFingerUp = null;
			finger = null;
		}
	}
}
