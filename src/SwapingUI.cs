/*
 * Moves ActiveObject between its starting local position and ActivePos, with an optional alpha
 * fade, when the chosen trigger fires or OnNone is called. setToActive picks the direction;
 * ActivateIfInactive also toggles the object's active state, after the fade when hiding.
 */
using UnityEngine;
using System.Collections;

public class SwapingUI : MonoBehaviour {
	public GameObject ActiveObject;

	public bool ActivateIfInactive;
	public bool setToActive;

	public Vector3 ActivePos;
	public bool doTweenAlpha;
	Vector3 DeactivePos;

	public enum Trigger
	{
		OnClick,
		OnEnable,
		OnDisable,
		OnMessage,
		None,
	}
	public Trigger trigger;

	// Use this for initialization
	void Start () {
		// The start position is the return point for every later hide.
		DeactivePos = ActiveObject.transform.localPosition;
	}
	
	void OnEnable()
	{
		if(trigger == Trigger.OnEnable)StartCoroutine(SwapTarget());
	}

	void OnDisable()
	{
		// An inactive object can't run a coroutine, so the lasting DatabaseController runs this one.
		if(trigger == Trigger.OnDisable)DatabaseController.Instance.StartCoroutine(SwapTarget());
	}

	void OnClick()
	{
		if(trigger == Trigger.OnClick)StartCoroutine(SwapTarget());
		
	}

	public void OnNone()
	{
		StartCoroutine(SwapTarget());
	}

	IEnumerator SwapTarget()
	{
		if(setToActive)
		{
			if(ActivateIfInactive)NGUITools.SetActive(ActiveObject,true);
			ActiveObject.transform.localPosition = ActivePos;
			if(doTweenAlpha)
			{
				// The zero-length call sets alpha at once, so the second one fades from 0 to 1
				// over half a second.
				TweenAlpha.Begin(ActiveObject,0.0f,0.0f);
				TweenAlpha.Begin(ActiveObject,0.5f,1.0f);
			}
		}else
		{
			ActiveObject.transform.localPosition = DeactivePos;
			
			if(doTweenAlpha)
			{
				TweenAlpha.Begin(ActiveObject,0.0f,1.0f);
				TweenAlpha.Begin(ActiveObject,0.5f,0.0f);
				
				// Waits past the half-second fade before deactivating.
				yield return new WaitForSeconds(1.0f);
			}
			
			if(ActivateIfInactive)NGUITools.SetActive(ActiveObject,false);
		}
	}
}
