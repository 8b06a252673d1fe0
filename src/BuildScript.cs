/*
 * Runs a turret placeholder while it is being built or upgraded. BeingWorked starts a new job from
 * the current server time, and ReloadBeingWorked resumes one from a saved finish date. Both spawn
 * a pooled timer label that follows the block, a hammer effect and a sound, then schedule TimeOut
 * once a second. TimeOut recomputes the time left from the server timestamp and calls FinishWork
 * once it reaches zero. FinishWork returns the effects to their pools, spawns and saves the real
 * turret, and despawns this placeholder. The Finish fields, HoldLevel and ActualTurretName must be
 * set before BeingWorked runs, as InitUpgrade does for the duration.
 */
using UnityEngine;
using System;
using PathologicalGames;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuildScript : MonoBehaviour {

	/// <summary>
	/// TurretIndex is the id given to the spawned TurretAI and the saved record. The Finish fields
	/// give the work's length. HoldLevel is written to the save and, capped at 10, becomes an
	/// upgraded turret's level.
	/// </summary>
	public int TurretIndex, FinishDay, FinishHour, FinishMinutes, FinishSeconds, HoldLevel;
	public TimeSpan FinishValue;
	public bool isBeingWorkedOn;
	public string ActualTurretName;
	
	/// <summary>
	/// Both are server times, and TimeOut counts down to FinishTimeStamp. InitTimeStamp is set only
	/// by BeingWorked.
	/// </summary>
	private DateTime InitTimeStamp, FinishTimeStamp;
	private GameObject TimerArts;
	private BlockTimers GetTimerLabel;
	private GameObject Hammer;
	/// <summary>
	/// The full work length in seconds. FinishWork grants half of it as experience using integer
	/// division, so 601 seconds gives 300.
	/// </summary>
	private int WorkSeconds;
	private Transform thisTransform;
	private Transform TempParticles;
	private GameObject _TempGameObject;
	
	public bool isUpgrade;

	public GameObject TempGameObject {
		get{return _TempGameObject;}
		set{ _TempGameObject = value;}
	}


	void Awake(){
		thisTransform = transform;
	}

	/// <summary>
	/// Only a double tap whose picked object is this block counts. TimerArts exists only after
	/// BeingWorked or ReloadBeingWorked has run.
	/// </summary>
	void On_DoubleTap(Gesture gesture){
		if (gesture.pickedObject == gameObject) {
			TimerArts.GetComponent<BlockTimers>().FastFinish();
		}
	}

	/// <summary>
	/// Setting isUpgrade before BeingWorked skips the population charge, makes the saved record end
	/// in True, picks the upgrade notification and sends FinishWork down its upgrade branch.
	/// </summary>
	public void InitUpgrade(int hour, int minutes, int seconds, string IconString){
		FinishHour = hour;
		FinishMinutes = minutes;
		FinishSeconds = seconds;
		isUpgrade = true;
		BeingWorked(IconString);

	}

	/// <summary>
	/// Holds the save record for this job. FinishWork removes the FakeTurretString entry equal to
	/// this string, so it must be the same text that was saved.
	/// </summary>
	private string RemoveFakeString;
	private string IconString;


	/// <summary>
	/// Resumes a job from its saved finish date, so TimeOut counts down to that date. The record
	/// string is kept as given rather than rebuilt or saved again. No notification is scheduled
	/// here, so PushID keeps whatever value it already had when FinishWork cancels it.
	/// </summary>
	public void ReloadBeingWorked(DateTime finishDate, int turretIndex, string _IconString,string fakeString){

		IconString = _IconString;
		isBeingWorkedOn = true;
		FinishTimeStamp = finishDate;
		// The work's length, for its experience, is the placeholder's, as BeingWorked takes it.
		FinishValue = new TimeSpan (FinishDay, FinishHour, FinishMinutes, FinishSeconds);
		WorkSeconds = (int)FinishValue.TotalSeconds;
		AddRemoveDyPopAccordingToString (IconString,true);

		TurretIndex = turretIndex;
		RemoveFakeString = fakeString;

		PoolManager.Pools ["ProjectileAudio"].Spawn ("Build", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource> ().Play ();
		
		var viewportPosition = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint (thisTransform.position);
		TimerArts = PoolManager.Pools ["HudText"].Spawn ("TimerArts").gameObject;
		GetTimerLabel = TimerArts.GetComponent<BlockTimers>();
		// Here the label's sender is TempGameObject, which the caller must set first. BeingWorked
		// uses this block instead.
		GetTimerLabel.SenderObject = TempGameObject;
		TimerArts.transform.position = GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint (viewportPosition);
		
		// A pooled label may already carry a UIFollowTarget from earlier use. In that case only
		// its target is switched, and the cameras it was given when added are kept.
		if(TimerArts.GetComponent<UIFollowTarget>() == null){
			UIFollowTarget QuickFollow = TimerArts.AddComponent<UIFollowTarget>();
			QuickFollow.target = thisTransform;
			QuickFollow.uiCamera = GamePlayLogic.Instance.GuiCamera;
			QuickFollow.gameCamera = GamePlayLogic.Instance.GameCamera;
			
		}else{
			UIFollowTarget QuickFollow = TimerArts.GetComponent<UIFollowTarget>();
			QuickFollow.target = thisTransform;
		}
		
		Hammer = PoolManager.Pools ["Particles"].Spawn ("Hammer", new Vector3 (thisTransform.position.x,thisTransform.position.y + 2.5f,thisTransform.position.z), Quaternion.identity).gameObject;
		Hammer.GetComponent<HammerAI> ().BlockTransform = thisTransform;
		Hammer.GetComponent<Animator> ().Play ("HammerWork");

		// Grows the label to full size over half a second, then shrinks it to 0.8 after three
		// seconds.
		TimerArts.transform.DOScale (1f, 0.5f);
		TimerArts.transform.DOScale (0.8f, 0.5f).SetDelay (3f);

		GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode","-",1,TimerArts.transform.localPosition));
		
		// TimeOut runs at once and then every second until FinishWork cancels it.
		InvokeRepeating ("TimeOut", 0, 1);
	}

	/// <summary>
	/// Changes DyPopCap by the placeholder's population cost: Gun 1, Flame 2, Tesla and Missile 3,
	/// Sniper 4, Sonic 5. Any other string, including real turret names, leaves it unchanged.
	/// </summary>
	void AddRemoveDyPopAccordingToString(string ObjectString, bool TrueToAdd){
		if (TrueToAdd) {
			switch(ObjectString){
			case "TurretGun_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap += 1;
				break;
			case "TurretFlame_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap += 2;
				break;
			case "TurretTesla_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap += 3;
				break;
			case "TurretMissile_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap += 3;
				break;
			case "TurretSniper_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap += 4;
				break;
			case "TurretSonic_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap += 5;
				break;
			}
		}else{
			switch(ObjectString){
			case "TurretGun_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap -= 1;
				break;
			case "TurretFlame_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap -= 2;
				break;
			case "TurretTesla_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap -= 3;
				break;
			case "TurretMissile_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap -=3;
				break;
			case "TurretSniper_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap -= 4;
				break;
			case "TurretSonic_FAKE":
				DatabaseController.Instance.GetSaveSystem.DyPopCap -= 5;
				break;
			}
		}
	}

	/// <summary>
	/// FinishTimeStamp is the current server time plus the Finish fields. For example, 0 days, 1
	/// hour, 30 minutes and 0 seconds ends 90 minutes later, with WorkSeconds 5400.
	/// </summary>
	public void BeingWorked(string _IconString){

		isBeingWorkedOn = true;
		IconString = _IconString;
		// A new build takes its population as ReloadBeingWorked does; an upgrade keeps the old turret's.
		if (!isUpgrade) AddRemoveDyPopAccordingToString (IconString, true);
		TurretIndex = DatabaseController.Instance.GetSaveSystem.RealTurretIndex;

		string Spliter = "|";
		FinishValue = new TimeSpan (FinishDay, FinishHour, FinishMinutes, FinishSeconds);
		InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;
		FinishTimeStamp = InitTimeStamp.Add (FinishValue);
		WorkSeconds = (int)FinishValue.TotalSeconds;


		PoolManager.Pools ["ProjectileAudio"].Spawn ("Build", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource> ().Play ();
		
		var viewportPosition = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint (thisTransform.position);
		TimerArts = PoolManager.Pools ["HudText"].Spawn ("TimerArts").gameObject;
		GetTimerLabel = TimerArts.GetComponent<BlockTimers>();
		// Enables the label's AlphaSprite collider. ReloadBeingWorked leaves it as the pool has
		// it.
		GetTimerLabel.AlphaSprite.GetComponent<BoxCollider>().enabled = true;
		GetTimerLabel.SenderObject = gameObject;
		TimerArts.transform.position = GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint (viewportPosition);
		
		if(TimerArts.GetComponent<UIFollowTarget>() == null){
			UIFollowTarget QuickFollow = TimerArts.AddComponent<UIFollowTarget>();
			QuickFollow.target = thisTransform;
			QuickFollow.uiCamera = GamePlayLogic.Instance.GuiCamera;
			QuickFollow.gameCamera = GamePlayLogic.Instance.GameCamera;
			
		}else{
			UIFollowTarget QuickFollow = TimerArts.GetComponent<UIFollowTarget>();
			QuickFollow.target = thisTransform;
		}

		Hammer = PoolManager.Pools ["Particles"].Spawn ("Hammer", new Vector3 (thisTransform.position.x,thisTransform.position.y + 2.5f,thisTransform.position.z), Quaternion.identity).gameObject;
		Hammer.GetComponent<HammerAI> ().BlockTransform = thisTransform;
		Hammer.GetComponent<Animator> ().Play ("HammerWork");
		// Sets the scale directly, whereas ReloadBeingWorked tweens it.
		TimerArts.transform.localScale = Vector3.one;

		GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode","-",1,TimerArts.transform.localPosition));

		// A pipe-separated record: index, turret name, finish time, x, y, z, HoldLevel, then True
		// or False for upgrade. The finish time uses DateTime's culture-dependent default
		// ToString.
		RemoveFakeString = TurretIndex + Spliter + ActualTurretName + Spliter + FinishTimeStamp.ToString () + Spliter + thisTransform.position.x + Spliter + thisTransform.position.y + Spliter + thisTransform.position.z + Spliter + HoldLevel + Spliter + isUpgrade.ToString();
		DatabaseController.Instance.GetSaveSystem.SaveFakeTurret (RemoveFakeString);
		InvokeRepeating ("TimeOut", 0, 1);

		if (isUpgrade) {
			// The notification fires after the whole duration in seconds. Its id is kept in PushID
			// so FinishWork can cancel it.
			PushID = AndroidNotificationManager.Instance.ScheduleLocalNotification("Turret Upgrade Complete!","Island Heart: A turret has finished it's upgrade.",(int)FinishValue.TotalSeconds);
		} else {
			PushID = AndroidNotificationManager.Instance.ScheduleLocalNotification("Turret Build Complete!","Island Heart: A turret has finished construction.",(int)FinishValue.TotalSeconds);
		}
	}

	private int PushID;
	
	public void FinishWork(){

		// Captured before isUpgrade is cleared further down.
		bool isNewBuild = !isUpgrade;
		
		AndroidNotificationManager.Instance.CancelLocalNotification (PushID, true);
		
		
		if (IsInvoking ("TimeOut")) {
			CancelInvoke("TimeOut");
		}

		// Hammer and TimerArts must have been spawned by BeingWorked or ReloadBeingWorked.
		PoolManager.Pools ["Particles"].Despawn (Hammer.transform);
		PoolManager.Pools ["HudText"].Despawn (TimerArts.transform);

		PoolManager.Pools ["ProjectileAudio"].Spawn ("FinishTower", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource> ().Play ();
		PoolManager.Pools ["Particles"].Spawn("TowerSpawn",thisTransform.position, Quaternion.identity);
		// TimerArts is already despawned, but its transform is still read for the popup position.
		GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode","+",1,TimerArts.transform.localPosition));

		GUILogics.Instance.StartCoroutine (GUILogics.Instance.GivePopReward ("Icon_Exp", "+", WorkSeconds / 2, TimerArts.transform.localPosition, 0.5f));

		// The finished turret replaces TempGameObject and belongs to PlayerOWN.
		TempGameObject = GUILogics.Instance.SetObject (ActualTurretName, "Turrets", thisTransform.position, GamePlayLogic.Instance.PlayerOWN);
		TurretAI turretAI = TempGameObject.GetComponent<TurretAI> ();
		turretAI.TurretID = TurretIndex;


		// A new build starts at level 0. An upgrade takes HoldLevel capped at 10, so HoldLevel 12
		// gives level 10. The second achievement needs HoldLevel of 10 or more.
		if (isNewBuild) {
			turretAI.TurretLevel = 0;
			turretAI.UpdateEventInfo();
		}else if (isNewBuild == false) {
			if(!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("The Mechanic")){
				AchievementManager.Instance.DisplayAchievement("The Mechanic");
			}
			if(!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("Mechanical Beast") && HoldLevel >= 10){
				AchievementManager.Instance.DisplayAchievement("Mechanical Beast");
			}


			// Cleared so that a pooled reuse of this block starts as a new build unless
			// InitUpgrade sets the flag again.
			isUpgrade = false;

			if ( HoldLevel <= 10){
				turretAI.TurretLevel = HoldLevel;
			}else{
				turretAI.TurretLevel = 10;
			}
			turretAI.UpdateEventInfo();
		}

		//Passing infomations to TurretAI
		turretAI.CurrentKill = 0;
		DatabaseController.Instance.GetSaveSystem.FakeTurretString.Remove (RemoveFakeString);

		// HoldLevel is passed uncapped here, not the capped TurretLevel.
		turretAI.TurretString = DatabaseController.Instance.GetSaveSystem.SaveTurrets (TurretIndex,turretAI.IconString,HoldLevel,0,thisTransform.position,TempGameObject);
		DatabaseController.Instance.GetSaveSystem.SaveAll ();

		// In idle mode the pick-turret button is disabled and greyed while HoldTurret is empty.
		// Battle and mount modes put the turret in play mode, and every other mode puts it in edit
		// mode.
		switch (GUILogics.Instance.GameMode) {
		case GUILogics._GameMode.InIdleMode:
			if(DatabaseController.Instance.GetSaveSystem.HoldTurret.Count <= 0){
				WaveSet.Instance.OnScreenButtons[(int)WaveSet._WaveSetButtons.PickTurretButton].GetComponent<BoxCollider>().enabled = false;
				WaveSet.Instance.OnScreenButtons[(int)WaveSet._WaveSetButtons.PickTurretButton].GetComponent<UISprite>().color = Color.grey;
			}else{
				WaveSet.Instance.OnScreenButtons[(int)WaveSet._WaveSetButtons.PickTurretButton].GetComponent<BoxCollider>().enabled = true;
				WaveSet.Instance.OnScreenButtons[(int)WaveSet._WaveSetButtons.PickTurretButton].GetComponent<UISprite>().color = Color.white;
			}
			break;
		case GUILogics._GameMode.InBattleMode:
			turretAI.SetAsPlayMode();
			break;
		case GUILogics._GameMode.InMountTurret:
			turretAI.SetAsPlayMode();
			break;
		default:
			turretAI.SetAsEditMode();
			break;
		}

		// Despawned last, after every step that reads thisTransform.
		PoolManager.Pools ["Turrets"].Despawn (thisTransform);

	}

	/// <summary>
	/// Squashes the block to 1.1, 0.8, 1.1 for a tenth of a second, then tweens it back to unit
	/// scale.
	/// </summary>
	public void WorkAnimation(){
		transform.DOScale (new Vector3 (1.1F, 0.8f, 1.1F),0.1f);
		transform.DOScale (new Vector3 (1F, 1F, 1F), 0.1F).SetDelay(0.1F);
	}

	/// <summary>
	/// The label shows one of three formats. At one hour or more it shows TotalHours formatted
	/// "00", which rounds, so 1.6 hours shows 02Hrs. At one minute or more it shows
	/// minutes:seconds, so 75 seconds shows 1:15. Otherwise it shows seconds, such as 30s. Only
	/// that last branch checks for completion, so FinishWork runs on the first tick at or past
	/// zero.
	/// </summary>
	private void TimeOut(){

		FinishValue = FinishTimeStamp.Subtract(DatabaseController.Instance.GetSaveSystem.ServerTimeStamp);

		if(FinishValue.TotalHours >= 1){
			
			if(GetTimerLabel != null){
				GetTimerLabel.UpdateLabel(FinishValue.TotalHours.ToString("00") + "Hrs",(int)FinishValue.TotalMinutes);
			}
			
		}else if (FinishValue.TotalMinutes >= 1){	
			
			if(GetTimerLabel != null){
				GetTimerLabel.UpdateLabel(FinishValue.Minutes + ":" + FinishValue.Seconds.ToString("00"),(int)FinishValue.TotalMinutes);
			}
			
		}else {
				
			if(GetTimerLabel != null){
				GetTimerLabel.UpdateLabel(FinishValue.Seconds.ToString("00") + "s",(int)FinishValue.TotalMinutes);
			}

			if(FinishValue.TotalSeconds <= 0){
				FinishWork();
			}
		}

	}


}
