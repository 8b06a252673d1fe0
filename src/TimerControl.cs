/*
 * Counts down to a public FinishTimeStamp set before StartTime, showing the remaining TimeSpan
 * each second; at zero it sends SenderMessage to SenderObject and destroys itself.
 */
using UnityEngine;
using System;

public class TimerControl : MonoBehaviour {
	TimeSpan FinishValue;
	public GameObject SenderObject;
	public string SenderMessage;

	DateTime InitTimeStamp;
	public DateTime FinishTimeStamp;
	public UILabel ShowRemainingTime;
	public string RemainingTime;
	// Use this for initialization
	public void StartTime()
	{
		InvokeRepeating("TimeOut",0.0f,1.0f);
	}

	void OnDestroy()
	{
		CancelInvoke("TimeOut");
	}

	void TimeOut()
	{
		FinishValue = FinishTimeStamp.Subtract(DatabaseController.Instance.GetSaveSystem.ServerTimeStamp);
		// For example, 4 min 59 s left shows "00:04:59".
		RemainingTime = FinishValue.ToString();
		
		if(ShowRemainingTime != null)
		{
			ShowRemainingTime.text = RemainingTime;
		}
		
		
		if(FinishValue.TotalSeconds <= 0)
		{
			CancelInvoke("TimeOut");
						
			SenderObject.SendMessage(SenderMessage);
			Destroy(gameObject);
		}
		
	}

}
