// Replacement for DOTween (DG.Tweening): the tween object, RotateMode, and the runner that Engine.Step ticks each frame.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public enum RotateMode
	{
		Fast,
		WorldAxisAdd
	}

	public class Tweener
	{
		internal UnityEngine.Object target;
		internal float duration;
		internal float elapsed;
		internal bool started;
		internal bool done;
		internal Action onStart;
		internal Action<float> onUpdate;
	}

	public static class TweenRunner
	{
		static readonly List<Tweener> tweens = new List<Tweener>();

		internal static Tweener Add(UnityEngine.Object target, float duration, Action onStart, Action<float> onUpdate)
		{
			Tweener tween = new Tweener { target = target, duration = duration, onStart = onStart, onUpdate = onUpdate };
			tweens.Add(tween);
			return tween;
		}

		// Like DOTween, a tween reads its start value on its first tick, so tweens made in one frame chain in order.
		public static void Tick(float dt)
		{
			foreach (Tweener tween in tweens.ToArray())
			{
				if (tween.target == null)
				{
					tween.done = true;
					continue;
				}
				if (!tween.started)
				{
					tween.started = true;
					tween.onStart();
				}
				tween.elapsed += dt;
				float k = tween.elapsed >= tween.duration ? 1f : tween.elapsed / tween.duration;
				tween.onUpdate(k);
				tween.done = k >= 1f;
			}
			tweens.RemoveAll(tween => tween.done);
		}

		public static void Clear()
		{
			tweens.Clear();
		}
	}
}
