// Stand-in for DOTween's tweens: a tween moves one value of its target from where it is when it starts to its end value over the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8 }

	public abstract class Tween
	{
		internal UnityEngine.Object target;
		internal float delay, duration, elapsed;
		internal bool done;
		// Called when the tween starts (after its delay): reads the start value and returns the setter for an eased 0..1.
		internal Func<Action<float>> begin;
		Action<float> m_Apply;

		internal void Advance(float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < delay) return;
			float t = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
			Goto(t);
		}

		internal void Goto(float t)
		{
			if (m_Apply == null) m_Apply = begin();
			// DOTween's default ease, OutQuad.
			m_Apply(t * (2f - t));
			if (t >= 1f) done = true;
		}
	}

	public sealed class Tweener : Tween
	{
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
	}

	// Runs every live tween once a frame, in the order they were made, so a later tween on the same value wins.
	static class TweenManager
	{
		static List<Tween> s_Tweens = new List<Tween>();

		static TweenManager()
		{
			EngineHost.Tick += Update;
			EngineHost.Resetting += () => s_Tweens.Clear();
		}

		internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			var t = new Tweener { target = target, duration = duration, begin = begin };
			s_Tweens.Add(t);
			return t;
		}

		static void Update(float deltaTime)
		{
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (t.done) continue;
				if (!t.target) { t.done = true; continue; }
				t.Advance(deltaTime);
			}
			s_Tweens.RemoveAll(t => t.done);
		}

		internal static int Complete(UnityEngine.Object target)
		{
			int count = 0;
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (t.done || (object)t.target != (object)target) continue;
				t.Goto(1f);
				count++;
			}
			s_Tweens.RemoveAll(t => t.done);
			return count;
		}
	}
}
