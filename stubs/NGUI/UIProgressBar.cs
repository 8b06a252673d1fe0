// Stand-in for NGUI's UIProgressBar and UISlider: a value from 0 to 1 whose changes run the onChange delegates and fill the foreground sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange delegates are running.</summary>
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	[Range(0f, 1f)] [SerializeField] protected float mValue = 1f;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	static UIProgressBar() { EngineHost.Resetting += () => current = null; }

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			ForceUpdate();
			Notify();
		}
	}

	/// <summary>As NGUI's: the onChange delegates run once with the starting value.</summary>
	protected virtual void Start() { Notify(); ForceUpdate(); }

	void Notify()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	/// <summary>Shows the value on the foreground: a sprite's fill amount.</summary>
	public virtual void ForceUpdate()
	{
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null) sprite.fillAmount = value;
	}
}

public class UISlider : UIProgressBar { }
