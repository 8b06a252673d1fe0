/*
 * Counts down health or energy refills one period at a time and shows the time left on an NGUI
 * label. StartTime sets a finish FinishMinutes after the save system's server time, saves the pair
 * as "init|finish" in LifeTimer or EnergyTimer, and starts TimeOut each second. When time runs
 * out, FinishWork adds RewardAmount and starts the next period, until the stat is full; then the
 * saved string is emptied and ticking stops.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StatsTimer : MonoBehaviour  {
	public ObscuredInt RewardAmount;
	public ObscuredInt FinishMinutes;
	public bool isAlreadyStarted;
	public enum _TimerType
	{
		LifeTimer,EnergyTimer,
	}
	public _TimerType TimerType;
	public UILabel GetTimerLabel;

	private TimeSpan FinishValue;
	private DateTime FirstTimeStamp;
	private DateTime InitTimeStamp;
	private DateTime FinishTimeStamp;


	public void StartTime()
	{
		// A new period only begins while the stat is below its maximum; otherwise the call does
		// nothing.
		if(!isAlreadyStarted)
		{
			switch(TimerType)
			{
			case _TimerType.LifeTimer:
			if(DatabaseController.Instance.GetSaveSystem.DyMaxHealth < DatabaseController.Instance.GetSaveSystem.MaxHealth)
			{
				isAlreadyStarted = true;
			FinishValue = new TimeSpan(0,0,FinishMinutes,0);
			InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;
			FinishTimeStamp = InitTimeStamp.Add(FinishValue);
			if(DatabaseController.Instance.GetSaveSystem.LifeTimer == string.Empty)
			{
				DatabaseController.Instance.GetSaveSystem.LifeTimer = InitTimeStamp.ToString()+"|"+FinishTimeStamp.ToString();
			}else{
				char delimiter = '|';
				string savedTimer = DatabaseController.Instance.GetSaveSystem.LifeTimer;
				// Index 1 is the finish of the saved pair, parsed back from its DateTime.ToString
				// form.
				string[] stamps = savedTimer.Split(delimiter);
				
				// With a saved timer, the next point comes one period after the saved finish.
				FinishTimeStamp = Convert.ToDateTime(stamps[1]).AddMinutes(FinishMinutes);
				
				DatabaseController.Instance.GetSaveSystem.LifeTimer = InitTimeStamp.ToString()+"|"+FinishTimeStamp.ToString();
				
			}
			NGUITools.SetActive(GetTimerLabel.transform.parent.gameObject, true);
			
			// The guard keeps StartTime, re-entered from FinishWork, from adding a second
			// repeating tick.
			if(!IsInvoking("TimeOut"))
			{
				InvokeRepeating("TimeOut",0.0f,1.0f);
			}
			}
				break;
			case _TimerType.EnergyTimer:
				if(DatabaseController.Instance.GetSaveSystem.DyMaxEnergy < DatabaseController.Instance.GetSaveSystem.MaxEnergy)
				{
					isAlreadyStarted = true;
					FinishValue = new TimeSpan(0,0,FinishMinutes,0);
					InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;
					FinishTimeStamp = InitTimeStamp.Add(FinishValue);
					if(DatabaseController.Instance.GetSaveSystem.EnergyTimer == string.Empty)
					{
						DatabaseController.Instance.GetSaveSystem.EnergyTimer = InitTimeStamp.ToString()+"|"+FinishTimeStamp.ToString();
					}else{
						char delimiter = '|';
						string savedTimer = DatabaseController.Instance.GetSaveSystem.EnergyTimer;
						string[] stamps = savedTimer.Split(delimiter);
						
						FinishTimeStamp = Convert.ToDateTime(stamps[1]).AddMinutes(FinishMinutes);
						
						DatabaseController.Instance.GetSaveSystem.EnergyTimer = InitTimeStamp.ToString()+"|"+FinishTimeStamp.ToString();
						
					}
					NGUITools.SetActive(GetTimerLabel.transform.parent.gameObject, true);
					
					if(!IsInvoking("TimeOut"))
					{
						InvokeRepeating("TimeOut",0.0f,1.0f);
					}
				}
				break;
			}

		}else
		{
			// While a period runs, a call only moves the saved start to the current server time
			// and keeps the finish.
			switch(TimerType)
			{
				case _TimerType.LifeTimer:
					InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;
					DatabaseController.Instance.GetSaveSystem.LifeTimer = InitTimeStamp.ToString()+"|"+FinishTimeStamp.ToString();
					break;
				case _TimerType.EnergyTimer:
					InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;
					DatabaseController.Instance.GetSaveSystem.EnergyTimer = InitTimeStamp.ToString()+"|"+FinishTimeStamp.ToString();
					break;
			}
		}


	}

	/// <summary>
	/// Resumes a period from stamps given by the caller, without writing the save.
	/// </summary>
	public void RestartTime(DateTime InitDate, DateTime FinishDate)
	{
		isAlreadyStarted = true;
		InitTimeStamp = InitDate;
		FinishTimeStamp = FinishDate;
		NGUITools.SetActive(GetTimerLabel.transform.parent.gameObject, true);
		
		if(!IsInvoking("TimeOut"))
		{
			InvokeRepeating("TimeOut",0.0f,1.0f);
		}

	}

	/// <summary>
	/// Example with RewardAmount 1: health 3 of 5 becomes 4 and a new period starts; at 5 the saved
	/// string is emptied, ticks stop and the label's parent is hidden.
	/// </summary>
	void FinishWork()
	{
		isAlreadyStarted = false;
		switch(TimerType)
		{
			case _TimerType.LifeTimer:
				if(DatabaseController.Instance.GetSaveSystem.DyMaxHealth >= DatabaseController.Instance.GetSaveSystem.MaxHealth)
				{
					DatabaseController.Instance.GetSaveSystem.LifeTimer = string.Empty;
					CancelInvoke("TimeOut");
					NGUITools.SetActive(GetTimerLabel.transform.parent.gameObject, false);
				}else
				{
					DatabaseController.Instance.GetSaveSystem.DyMaxHealth += RewardAmount;
					StartTime();
				}
				break;
			case _TimerType.EnergyTimer:
				if(DatabaseController.Instance.GetSaveSystem.DyMaxEnergy >= DatabaseController.Instance.GetSaveSystem.MaxEnergy)
				{
					DatabaseController.Instance.GetSaveSystem.EnergyTimer = string.Empty;
					CancelInvoke("TimeOut");
					NGUITools.SetActive(GetTimerLabel.transform.parent.gameObject, false);
				}else
				{
					DatabaseController.Instance.GetSaveSystem.DyMaxEnergy += RewardAmount;
					StartTime();
				}
				break;
		}

	}

	void TimeOut()
	{
		// Remaining time is measured against the save system's server time, so the countdown moves
		// only as that stamp changes.
		FinishValue = FinishTimeStamp.Subtract(DatabaseController.Instance.GetSaveSystem.ServerTimeStamp);

		// Example: 2 h 10 min shows "02Hrs", 3 min 5 s shows "3:05" and 8 s shows "08s".
		if(FinishValue.TotalHours >= 1f)
		{
			if(GetTimerLabel != null)
			{
				GetTimerLabel.text = FinishValue.TotalHours.ToString("00")+"Hrs";
			}
		}else if(FinishValue.TotalMinutes >= 1f)
		{
			if(GetTimerLabel != null)
			{
				GetTimerLabel.text = FinishValue.Minutes.ToString()+":"+FinishValue.Seconds.ToString("00");
			}
		}else
		{
			if(GetTimerLabel != null)
			{
				GetTimerLabel.text = FinishValue.Seconds.ToString("00")+"s";
			}
			// Only here does a period end with a reward; this branch also takes any negative
			// remainder.
			if(FinishValue.TotalSeconds <= 0)
			{
				FinishWork();
			}
		}
		// A stat already full ends the timer on the next tick, and a reward that just filled it
		// ends it in the same tick.
		if(TimerType == _TimerType.EnergyTimer)
		{
			if(DatabaseController.Instance.GetSaveSystem.DyMaxEnergy >= DatabaseController.Instance.GetSaveSystem.MaxEnergy)
			{
				FinishWork();		
			}
		}
		if(TimerType == _TimerType.LifeTimer)
		{
			if(DatabaseController.Instance.GetSaveSystem.DyMaxHealth >= DatabaseController.Instance.GetSaveSystem.MaxHealth)
			{
				FinishWork();
			}
		}

	}
}
