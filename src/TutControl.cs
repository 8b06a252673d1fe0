/*
 * Tutorial hint that lights up key and mouse sprites while the matching input is held and, while
 * enabled, keeps sliding a sprite to random spots.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TutControl : MonoBehaviour {
	public UISprite[] ControlKey;
	public UISprite[] MouseControl;
	public Transform MouseMove;
	
	IEnumerator TweenBegin()
	{
		// Every 1.5 s two one-second tweens head for a random local X of 600 to 699 and Y of 80 to
		// 99, as integer Random.Range excludes its upper bound.
		while(true)
		{
			MouseMove.DOLocalMoveY(Random.Range(80,100),1.0f);
			MouseMove.DOLocalMoveX(Random.Range(600,700),1.0f);
			yield return new WaitForSeconds(1.5f);
		}
	}
	
	void OnDisable()
	{
		// Stopping here and starting in OnEnable keeps one loop per enabled period.
		StopAllCoroutines();
	}
	
	void OnEnable()
	{
		StartCoroutine(TweenBegin());
	}
	
	// Update is called once per frame
	void Update () {
		// ControlKey needs four entries: 0 left or A, 1 down or S, 2 right or D, 3 up or W.
		if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
		{
			NGUITools.SetActive(ControlKey[0].gameObject,true);
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A))
		{
			NGUITools.SetActive(ControlKey[0].gameObject, false);
		}
		
		if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
		{
			NGUITools.SetActive(ControlKey[1].gameObject,true);
		}
		if(Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S))
		{
			NGUITools.SetActive(ControlKey[1].gameObject, false);
		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
		{
			NGUITools.SetActive(ControlKey[2].gameObject, true);
		}
		if(Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D))
		{
			NGUITools.SetActive(ControlKey[2].gameObject,false);
		}
		
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
		{
			NGUITools.SetActive(ControlKey[3].gameObject,true);
		}
		if(Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W))
		{
			NGUITools.SetActive(ControlKey[3].gameObject, false);
		}
		
		// MouseControl needs four entries: 0 shows while the left button is held, 3 while the
		// right one is, and 1 or 2 only on frames that scroll up or down.
		if(Input.GetMouseButtonDown(1))
		{
			NGUITools.SetActive(MouseControl[3].gameObject,true);
		}
		if(Input.GetMouseButtonUp(1))
		{
			NGUITools.SetActive(MouseControl[3].gameObject, false);
		}
		NGUITools.SetActive(MouseControl[0].gameObject, Input.GetMouseButton(0));
		
		float axis = Input.GetAxis("Mouse ScrollWheel");
		
		if(axis > 0)
		{
			NGUITools.SetActive(MouseControl[1].gameObject,true);
		}else{
			NGUITools.SetActive(MouseControl[1].gameObject,false);
		}
		if(axis < 0)
		{
			NGUITools.SetActive(MouseControl[2].gameObject,true);
		}else{
			NGUITools.SetActive(MouseControl[2].gameObject,false);
		}

	
	}
}
