// Stand-in for DOTween's Transform shortcuts (DOMove..., DORotate..., DOScale..., DOLookAt, DOShakePosition, DOComplete).
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

		// One axis of a vector the transform holds; the other axes are left to other tweens, so two at once combine.
		static Tweener Axis(Transform target, int axis, float endValue, float duration, Func<Vector3> get, Action<Vector3> set)
		{
			return TweenManager.Add(target, duration, () =>
			{
				float from = get()[axis];
				return t => { Vector3 v = get(); v[axis] = Lerp(from, endValue, t); set(v); };
			});
		}

		// ---- position ----
		public static Tweener DOMoveY(this Transform target, float endValue, float duration) { return Axis(target, 1, endValue, duration, () => target.position, v => target.position = v); }

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return TweenManager.Add(target, duration, () =>
			{
				Vector3 from = target.localPosition;
				return t => target.localPosition = Lerp(from, endValue, t);
			});
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) { return Axis(target, 0, endValue, duration, () => target.localPosition, v => target.localPosition = v); }

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) { return Axis(target, 1, endValue, duration, () => target.localPosition, v => target.localPosition = v); }

		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration) { return Axis(target, 2, endValue, duration, () => target.localPosition, v => target.localPosition = v); }

		// ---- rotation: the shortest way from the start rotation to the end one ----
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return TweenManager.Add(target, duration, () =>
			{
				Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
				return t => target.rotation = Quaternion.LerpUnclamped(from, to, t);
			});
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			return TweenManager.Add(target, duration, () =>
			{
				Quaternion from = target.localRotation, to = Quaternion.Euler(endValue);
				return t => target.localRotation = Quaternion.LerpUnclamped(from, to, t);
			});
		}

		// Turns the transform to face a world point; a constraint turns it about that axis only.
		public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None)
		{
			return TweenManager.Add(target, duration, () =>
			{
				Quaternion from = target.rotation, to = from;
				Vector3 dir = towards - target.position;
				if (dir.sqrMagnitude > 1e-10f)
				{
					to = Quaternion.LookRotation(dir);
					if (axisConstraint != AxisConstraint.None)
					{
						Vector3 now = from.eulerAngles, look = to.eulerAngles;
						if (axisConstraint == AxisConstraint.X) now.x = look.x;
						else if (axisConstraint == AxisConstraint.Y) now.y = look.y;
						else if (axisConstraint == AxisConstraint.Z) now.z = look.z;
						to = Quaternion.Euler(now);
					}
				}
				return t => target.rotation = Quaternion.LerpUnclamped(from, to, t);
			});
		}

		// ---- scale ----
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return TweenManager.Add(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return t => target.localScale = Lerp(from, endValue, t);
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration) { return Axis(target, 1, endValue, duration, () => target.localScale, v => target.localScale = v); }

		// ---- shake: jumps between random points around the start, weaker each time (fadeOut), and ends back at the start ----
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			Tweener tween = TweenManager.Add(target, duration, () =>
			{
				Vector3 start = target.localPosition;
				int n = Math.Max(2, (int)(vibrato * duration));
				var points = new Vector3[n];
				Vector3 dir = Vector3.zero;
				for (int i = 0; i < n - 1; i++)
				{
					if (i == 0) dir = RandomDirection();
					else
					{
						Vector3 axis = Vector3.Cross(dir, RandomDirection());
						if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(dir, Vector3.up);
						if (axis.sqrMagnitude < 1e-6f) axis = Vector3.right;
						dir = Quaternion.AngleAxis(180f + UnityEngine.Random.Range(-randomness, randomness), axis) * dir;
					}
					float power = fadeOut ? strength * (n - 1 - i) / (n - 1) : strength;
					points[i] = dir.normalized * power;
				}
				points[n - 1] = Vector3.zero;
				return t =>
				{
					int i = Math.Min(n - 1, (int)(t * n));
					Vector3 a = i == 0 ? Vector3.zero : points[i - 1];
					Vector3 p = start + Lerp(a, points[i], t * n - i);
					if (snapping) p = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
					target.localPosition = p;
				};
			});
			return tween;
		}

		static Vector3 RandomDirection()
		{
			Vector3 v = UnityEngine.Random.insideUnitSphere;
			return v.sqrMagnitude < 1e-6f ? Vector3.up : v.normalized;
		}

		// Jumps every tween of this target to its end value; returns how many it completed.
		public static int DOComplete(this Component target, bool withCallbacks = false)
		{
			// withCallbacks is ignored in this stub; in DOTween it decides whether a Sequence's
			// internal callbacks fire as it completes.
			return TweenManager.Complete(target);
		}
	}
}
