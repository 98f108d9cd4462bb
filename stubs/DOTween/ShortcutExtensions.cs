// Replacement for DOTween (DG.Tweening): the DO* shortcuts the game calls; each makes a linear tween that TweenRunner plays.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.position, v => target.position = v, endValue, duration, snapping);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration, snapping);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration, snapping);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration, snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration, snapping);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return To(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration, false);
		}

		public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
		{
			return To(target, () => target.orthographicSize, s => target.orthographicSize = s, endValue, duration, false);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, false, () => endValue, duration, mode);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, true, () => endValue, duration, mode);
		}

		// As in DOTween, the look direction is taken when the tween starts, then it rotates the short way there.
		public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
		{
			return Rotate(target, false, () =>
			{
				Vector3 p = target.position;
				Vector3 dir = new Vector3(towards.x - p.x, towards.y - p.y, towards.z - p.z);
				if (dir.x == 0f && dir.y == 0f && dir.z == 0f)
					return target.eulerAngles;
				return Quaternion.LookRotation(dir).eulerAngles;
			}, duration, RotateMode.Fast);
		}

		// Swings the scale out by punch and back, (int)(vibrato * duration) half-swings that fade; back swings are scaled by elasticity.
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			Vector3 from = default(Vector3);
			int swings = Math.Max(2, (int)(vibrato * duration));
			return TweenRunner.Add(target, duration, () => from = target.localScale, k =>
			{
				float s = MathF.Sin(MathF.PI * swings * k) * (1f - k);
				if (s < 0f)
					s *= elasticity;
				target.localScale = new Vector3(from.x + punch.x * s, from.y + punch.y * s, from.z + punch.z * s);
			});
		}

		// Shakes the local rotation by up to strength degrees on each axis and ends where it started.
		public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
		{
			Vector3 from = default(Vector3);
			int swings = Math.Max(2, (int)(vibrato * duration));
			return TweenRunner.Add(target, duration, () => from = target.localRotation.eulerAngles, k =>
			{
				// Unlike DOTween, the randomness argument is ignored and the same offset goes on
				// all three axes, so the shake swings along one fixed diagonal rather than in
				// random directions.
				float s = k >= 1f ? 0f : strength * MathF.Sin(MathF.PI * swings * k) * (fadeOut ? 1f - k : 1f);
				target.localEulerAngles = new Vector3(from.x + s, from.y + s, from.z + s);
			});
		}

		static Tweener To(UnityEngine.Object target, Func<float> get, Action<float> set, float endValue, float duration, bool snapping)
		{
			float from = 0f;
			// The value moves linearly from start to end, unlike DOTween, whose default ease is
			// OutQuad; the start value is read when the tween starts, not when it is created.
			return TweenRunner.Add(target, duration, () => from = get(), k => set(Snap(from + (endValue - from) * k, snapping)));
		}

		static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, bool snapping)
		{
			Vector3 from = default(Vector3);
			return TweenRunner.Add(target, duration, () => from = get(), k => set(new Vector3(
				Snap(from.x + (endValue.x - from.x) * k, snapping),
				Snap(from.y + (endValue.y - from.y) * k, snapping),
				Snap(from.z + (endValue.z - from.z) * k, snapping))));
		}

		// Tweens Euler angles as DOTween does: Fast turns each angle the short way (at most 180 degrees);
		// WorldAxisAdd adds endValue to the start angles (exact for a turn about the world Y axis, the only one the game makes).
		static Tweener Rotate(Transform target, bool local, Func<Vector3> getEnd, float duration, RotateMode mode)
		{
			Vector3 from = default(Vector3);
			Vector3 change = default(Vector3);
			return TweenRunner.Add(target, duration, () =>
			{
				from = local ? target.localRotation.eulerAngles : target.eulerAngles;
				Vector3 end = getEnd();
				change = mode == RotateMode.Fast
					? new Vector3(ShortTurn(from.x, end.x), ShortTurn(from.y, end.y), ShortTurn(from.z, end.z))
					: end;
			}, k =>
			{
				Vector3 angles = new Vector3(from.x + change.x * k, from.y + change.y * k, from.z + change.z * k);
				if (local)
					target.localEulerAngles = angles;
				else
					target.eulerAngles = angles;
			});
		}

		static float ShortTurn(float from, float end)
		{
			if (end > 360f)
				end %= 360f;
			float change = end - from;
			float abs = Math.Abs(change);
			if (abs > 180f)
				change = change > 0f ? -(360f - abs) : 360f - abs;
			return change;
		}

		static float Snap(float value, bool snapping)
		{
			return snapping ? MathF.Round(value) : value;
		}
	}
}
