/*
 * Runs a countdown against the save system's server clock for the object it is attached to,
 * optionally showing a pooled HUD timer with a diamond cost that follows the object, and then
 * hands out rewards. Init starts a new countdown and records "name|finish time" in the save
 * system's BlockTimer list; ReloadTime restores one from a saved finish time. Each leads either to
 * CreateArts, which builds the HUD and schedules a phone notification, or straight to TimeOut.
 * TimeOut runs once a second, recomputes the time left and starts RewardPlayer at zero.
 * RewardPlayer clears the saved entry through IndexString, pops rewards and, for blocks, hides the
 * block and updates pathfinding; CancelTimer tears everything down without a reward.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using DG.Tweening;

public class CreateTimer : MonoBehaviour {

	/// <summary>
	/// Starts as the full duration and is overwritten by TimeOut with the time still left.
	/// </summary>
	public TimeSpan FinishValue;
	public string TimerText;
	/// <summary>
	/// Diamond cost shown in DiamondLabel, kept as text in minutes.
	/// </summary>
	public string FinishDiamoundAmount;
	public GameObject SenderObject;
	public GameObject AdditionalVisualArt;
	public bool givePlayerReward = false;
	
	DateTime InitTimeStamp;
	DateTime FinishTimeStamp;
	Transform TimerArts;
	UILabel TimerLabel, DiamondLabel;	
	int WorkSeconds;
	bool ShowArt;
	public string SenderMessage;
	bool Displaying = false;
	/// <summary>
	/// Key matching this timer's BlockTimer entry, used by RewardPlayer to remove it.
	/// </summary>
	string IndexString;
	/// <summary>
	/// Notification id returned by the Android scheduler, needed to cancel it.
	/// </summary>
	int PushID;
	public bool isBlock;
	/// <summary>
	/// Read in step with RewardAmount by index, so RewardAmount needs at least as many entries.
	/// </summary>
	public string[] RewardSprite;
	public int[] RewardAmount;

	
	/// <summary>
	/// Example: AddHour 0, AddMinute 5, AddSecond 0 gives a 5-minute FinishValue, cost "5", and a
	/// finish five minutes after the current server time.
	/// </summary>
	public void Init(GameObject senderObject, bool showArt, bool giveReward, int AddHour, int AddMinute, int AddSecond) {
		// Init the created time
		InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;

		FinishValue = new TimeSpan(AddHour,AddMinute,AddSecond); // max time of the hammer work.
		FinishTimeStamp = InitTimeStamp + FinishValue;
		SenderObject = senderObject;
		FinishDiamoundAmount = FinishValue.TotalMinutes.ToString();
		ShowArt = showArt;
		givePlayerReward = giveReward;
		// Built from the same text as the BlockTimer entry added below, so RewardPlayer can find
		// and remove it later.
		IndexString =  SenderObject.name  + "|" + FinishTimeStamp.ToString();

		if (DatabaseController.Instance == null)
		{
			Debug.Log("DatabaseController is Null");
		}
		if (DatabaseController.Instance.GetSaveSystem == null)
		{
			Debug.Log("SaveSystem is Null");
		}
		if (DatabaseController.Instance.GetSaveSystem.BlockTimer == null)
		{
			Debug.Log("BlockTimer is Null");
		}

		// Added without a duplicate check, so the same name and finish time can appear more than
		// once.
		DatabaseController.Instance.GetSaveSystem.BlockTimer.Add(SenderObject.name + "|" + FinishTimeStamp.ToString());

		if (ShowArt) {
			CreateArts();
		} else {
			// Without art, TimeOut still ticks every second from now on and only updates the text
			// fields.
			InvokeRepeating("TimeOut",0,1);
		}
	}
	
	/// <summary>
	/// Reloaded timers always reward and always show art.
	/// </summary>
	public void ReloadTime(DateTime finishTime, GameObject senderObject) {
		InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;
		FinishTimeStamp = finishTime;
		// FinishValue is the time left, so the notification CreateArts schedules comes at the finish.
		FinishValue = FinishTimeStamp.Subtract(InitTimeStamp);
		FinishDiamoundAmount = FinishValue.TotalMinutes.ToString();
		givePlayerReward = true;
		SenderObject = senderObject;
		ShowArt = true;
		
		// Uses finishTime's string form so it matches the saved BlockTimer entry this timer was
		// loaded from.
		IndexString =  SenderObject.name + "|" + finishTime.ToString();
		
		if (ShowArt) {
			CreateArts();
		} else {
			InvokeRepeating("TimeOut",0,1);
		}
	}
	
	/// <summary>
	/// Pads to two digits, or three from 100 up; fractional input is rounded by the format, and
	/// values past 999 print in full.
	/// </summary>
	string StringText(double value) {
		
		if (value >= 100) {
			return value.ToString("000");
		} else if (value >= 10 && value <= 100 ){
			return value.ToString("00");
		} else {
			return value.ToString("00");
		}
	}
	
	void TimeOut() {
		FinishValue = FinishTimeStamp.Subtract(DatabaseController.Instance.GetSaveSystem.ServerTimeStamp);

		// Shows whole hours, e.g. 2h30m -> "03Hrs" after rounding. The cost is the total minutes
		// (150 here).
		if (FinishValue.TotalHours >= 1) {
			TimerText = StringText(FinishValue.TotalHours) + "Hrs";
			FinishDiamoundAmount = ((int)FinishValue.TotalMinutes).ToString();
			if (ShowArt) {
				TimerLabel.text = TimerText;
				
				// The promo only changes what is displayed; FinishDiamoundAmount keeps the real
				// cost.
				if (!DatabaseController.Instance.GetPromo.FreeUpgrade) {
					DiamondLabel.text = FinishDiamoundAmount;
				} else {
					DiamondLabel.text = "0";
				}
			}

		} else if (FinishValue.TotalMinutes >= 1) {
			TimerText = StringText(FinishValue.Minutes) + ":" + StringText(FinishValue.Seconds);
			FinishDiamoundAmount = FinishValue.Minutes.ToString();
			if (ShowArt) {
				TimerLabel.text = TimerText;						
				
				if (!DatabaseController.Instance.GetPromo.FreeUpgrade) {
					DiamondLabel.text = FinishDiamoundAmount;
				} else {
					DiamondLabel.text = "0";
				}
			}
		} else {
			TimerText = StringText(FinishValue.Seconds) + "s";
			FinishDiamoundAmount = "1";
			if (ShowArt) {
				TimerLabel.text = TimerText;
				
				if (!DatabaseController.Instance.GetPromo.FreeUpgrade) {
					DiamondLabel.text = FinishDiamoundAmount;
				} else {
					DiamondLabel.text = "0";
				}
			}
			
			// When time runs out, ticking stops. An inactive object cannot start coroutines, so it
			// only shrinks the art, if it has one, instead of rewarding.
			if (FinishValue.TotalSeconds <= 0) {
				CancelInvoke("TimeOut");	
				if (givePlayerReward && gameObject.activeInHierarchy) {
					StartCoroutine(RewardPlayer());
				} else if (ShowArt) {
					TimerArts.DOScale(0,0.1f);
				}
			}
		}
	}
	
	/// <summary>
	/// Converts the object's position through the game camera's viewport into the GUI camera's
	/// world space, so the HUD appears over it.
	/// </summary>
	void CreateArts() {
		// WorkSeconds is assigned here but not read in this class.
		WorkSeconds = (int)FinishValue.TotalSeconds;
		
		TimerArts = PoolManager.Pools["HudText"].Spawn("TimerArts");
		PoolManager.Pools["ProjectileAudio"].Spawn("Harvest",GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();
		Vector3 viewportPosition = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(SenderObject.transform.localPosition);
		// Pops up to 1.5x over 0.5 s, then settles back to 1x after a one-second delay.
		TimerArts.DOScale(1.5f,0.5f);
		TimerArts.DOScale(1,0.1f).SetDelay(1);
		TimerArts.transform.position = GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(viewportPosition);
		
		TimerLabel = TimerArts.GetComponent<BlockTimers> ().TimerLabel;
		DiamondLabel = TimerArts.GetComponent<BlockTimers> ().DiamondLabel;
		TimerArts.GetComponent<BlockTimers> ().SenderObject = gameObject;
		
		if (isBlock) {
			// Blocks show a "-1" Build_Mode pop when their timer starts; RewardPlayer later shows
			// "+1".
			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode", "-", 1, TimerArts.localPosition, 0));
		}

		// A pooled instance may already carry a UIFollowTarget from an earlier spawn, so only its
		// target is reset.
		if (TimerArts.GetComponent<UIFollowTarget>() == null) {
			UIFollowTarget followTarget = TimerArts.gameObject.AddComponent<UIFollowTarget> ();
			followTarget.target = SenderObject.transform;
			followTarget.uiCamera = GamePlayLogic.Instance.GuiCamera;
			followTarget.gameCamera = GamePlayLogic.Instance.GameCamera;
		} else {
			UIFollowTarget followTarget = TimerArts.GetComponent<UIFollowTarget> ();
			followTarget.target = SenderObject.transform;
		}

		TweenAlpha.Begin(TimerArts.gameObject,0.3f,1.0f	);
		// Fires two seconds after the remaining time so it lands just after the countdown ends.
		PushID = SA_Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification("Block Harvest Complete!", "Island Heart: I've finished collecting a resource block.", (int)FinishValue.TotalSeconds + 2);
		InvokeRepeating("TimeOut",0,1);
	}
	
	
	/// <summary>
	/// Destroys only this component; the game object stays.
	/// </summary>
	public void CancelTimer() {
		if (IsInvoking("TimeOut")) {
			CancelInvoke("TimeOut");	
		}
		SA_Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(PushID, true);
		
		PoolManager.Pools["HudText"].Despawn(TimerArts);
		PoolManager.Pools["Particles"].Despawn(AdditionalVisualArt.transform);
		DestroyImmediate(this);
	}

	
	public IEnumerator DisplayDiamond() {
		// Displaying keeps a second call from running while one is in progress.
		if (!Displaying) {
			Displaying = true;
			TimerArts.DOScale(1f,1);
			
			BlockTimers bt = TimerArts.GetComponent<BlockTimers>();
			DiamondLabel.text = DatabaseController.Instance.GetPromo.FreeUpgrade ? "0" : FinishDiamoundAmount;
			TweenAlpha.Begin(bt.AlphaSprite.gameObject,0.3f,1.0f	);
			yield return new WaitForEndOfFrame();
			Displaying = false;
		}
	}
	
	
	/// <summary>
	/// Rewards at once, without waiting for the countdown.
	/// </summary>
	public void FinishWork() {
		StartCoroutine(RewardPlayer());
	}
	
	/// <summary>
	/// Updates the pathfinding graph inside the collider's bounds once the block is gone.
	/// </summary>
	void GraphUpdate() {
		
		Bounds bounds = gameObject.GetComponent<BoxCollider>().bounds;
		
		var guo = new Pathfinding.GraphUpdateObject(bounds);
		
		GamePlayLogic.Instance.GetPath.UpdateGraphs(guo);	
	}
	
	/// <summary>
	/// Cancels the notification and the tick first so neither fires after the reward.
	/// </summary>
	IEnumerator RewardPlayer() {
		int i = 0;
		SA_Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(PushID, true);
		// Layer 2 is Unity's built-in Ignore Raycast layer, so clicks pass through from here on.
		gameObject.layer = 2;

		if (IsInvoking("TimeOut")) {
			CancelInvoke("TimeOut");	
		}

		if (ShowArt) {
			TimerArts.DOScale(0,0.1f);
		}
		GetComponent<BoxCollider>().enabled = false;
		PoolManager.Pools["Particles"].Spawn("BoxEffect", transform.position, Quaternion.identity);
		
		// Waits a frame between disabling the block and updating the save lists.
		yield return new WaitForEndOfFrame();
		
		if (isBlock) {

			if(!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("Gold Miner") && gameObject.name.Contains("Raw Gold")){
				AchievementManager.Instance.DisplayAchievement("Gold Miner");
			}
			
			
			if(!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("The Wanderer")){
				bool RawWood = false;
				bool RawBush = false;
				bool RawDirt = false;
				bool RawWater = false;
				bool RawStone = false;
				bool RawSand = false;
				foreach (InventoryInfo data in Inventory.Instance.MaterialSlots) {
					if (data.isSlotTaken) {
						if (data.SlotArt == "Raw Wood") {
							RawWood = true;
						} else if (data.SlotArt == "Raw Bush") {
							RawBush = true;
						} else if (data.SlotArt == "Raw Dirt") {
							RawDirt = true;
						} else if (data.SlotArt == "Raw Water") {
							RawWater = true;
						} else if (data.SlotArt == "Raw Stone") {
							RawStone = true;
						} else if (data.SlotArt == "Raw Sand") {
							RawSand = true;
						}
					}
				}
				
				if(!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("The Wonderer") && RawWater && RawWood && RawStone && RawSand && RawDirt && RawBush){
					AchievementManager.Instance.DisplayAchievement("The Wonderer");
				}
			}

			// Zero scale hides the block while the coroutine still runs on it.
			gameObject.transform.localScale = Vector3.zero;

			if (DatabaseController.Instance.GetSaveSystem.PendingBlock.Contains(gameObject)) {
				DatabaseController.Instance.GetSaveSystem.PendingBlock.Remove(gameObject);
			}

			if (DatabaseController.Instance.GetSaveSystem.BlockTimer.Contains(IndexString)) {
				DatabaseController.Instance.GetSaveSystem.BlockTimer.Remove(IndexString);
			}

			// Records the block as destroyed; a repeat is logged instead of added twice.
			if (!DatabaseController.Instance.GetSaveSystem.DestroyBlock.Contains(gameObject.name)) {
				DatabaseController.Instance.GetSaveSystem.DestroyBlock.Add(gameObject.name);
			}else{
				DatabaseController.Instance.appendLog("CreateTimer: From:" + gameObject.name +
				                                      " RewardPlayer: Block already exist in the remove list.");
			}
			
			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode", "+", 1, ShowArt ? TimerArts.localPosition : Vector3.zero, 0));
		}
		
		yield return new WaitForEndOfFrame();
		
		// Pops one reward every half second; i picks the matching RewardAmount.
		foreach (string s in RewardSprite) {
			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward(s, "+", RewardAmount[i], ShowArt ? TimerArts.localPosition : Vector3.zero, 0));
			i ++;
			yield return new WaitForSeconds(0.5f);
		}
		
		if (ShowArt) {
			PoolManager.Pools["HudText"].Despawn(TimerArts);
		}

		if (isBlock) {
			// The hammer's link to this block is cleared before the hammer art goes back to the
			// pool.
			AdditionalVisualArt.GetComponent<HammerAI>().BlockTransform = null;
			PoolManager.Pools["Particles"].Despawn(AdditionalVisualArt.transform);

			GraphUpdate();
			// Deactivation comes last because it stops this coroutine.
			gameObject.SetActive(false);

		}
	}
}
