// Stand-in for NGUI's UITweener, TweenAlpha and TweenScale: a value moves from `from` to `to` over the engine's frames.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField] float mAmountPerDelta = 1000f;
	float mDuration;
	float mFactor;
	bool mStarted;
	float mStartTime;

	/// <summary>How far the factor moves per second: positive forward, negative in reverse.</summary>
	public float amountPerDelta
	{
		get
		{
			if (duration == 0f) return 1000f;
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	/// <summary>Advances once a frame from the frame after Begin or Play; the delay counts from the first frame.</summary>
	protected void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			// Finishing runs the onFinished delegates directly; NGUI's UITweener also sets
			// UITweener.current and calls its eventReceiver's callWhenFinished method, neither of
			// which exists in this stub.
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		// Only the four easing methods here are applied, and the eased factor goes straight to
		// OnUpdate; NGUI's UITweener also has BounceIn and BounceOut and passes the factor through
		// its animationCurve, neither of which this stub has.
		switch (method)
		{
			case Method.EaseIn: f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f)); break;
			case Method.EaseOut: f = Mathf.Sin(0.5f * Mathf.PI * f); break;
			case Method.EaseInOut: f = f - Mathf.Sin(f * 2f * Mathf.PI) / (2f * Mathf.PI); break;
		}
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Adds or reuses the tween of type T on go and starts it over the given duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp != null && comp.tweenGroup != 0)
		{
			comp = null;
			foreach (T t in go.GetComponents<T>()) if (t != null && t.tweenGroup == 0) { comp = t; break; }
		}
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}
}

/// <summary>Fades the UIRect (widget or panel) on its object, else its renderer's material, else the first UIRect below it.</summary>
public class TweenAlpha : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	UIRect mRect;
	Material mMat;
	bool mCached;

	void Cache()
	{
		mCached = true;
		mRect = GetComponent<UIRect>();
		if (mRect != null) return;
		Renderer ren = GetComponent<Renderer>();
		if (ren != null) mMat = ren.material;
		if (mMat == null) mRect = GetComponentInChildren<UIRect>(true);
	}

	public float value
	{
		get
		{
			if (!mCached || (mRect == null && mMat == null)) Cache();
			if (mRect != null) return mRect.alpha;
			return mMat != null ? mMat.color.a : 1f;
		}
		set
		{
			if (!mCached || (mRect == null && mMat == null)) Cache();
			if (mRect != null) mRect.alpha = value;
			else if (mMat != null) { Color c = mMat.color; c.a = value; mMat.color = c; }
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

/// <summary>Scales its transform.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}
