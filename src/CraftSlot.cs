/*
 * Runs one of four crafting stations: the player drops up to three materials into its slots, a
 * recipe lookup picks the result and duration, and a timed craft then delivers the result to the
 * inventory. PlaceToSlot and ReturnObject move materials in and out, mirror each move in the saved
 * pending-craft list, and call CheckMaterials. CheckMaterials asks CraftDatabase for the summed
 * duration and the result sprite, then calls ReadyToCraft to enable or block the craft button.
 * StartCrafting stamps a server-time start and finish, persists the job, schedules an Android
 * notification and starts a once-per-second TimeOut; that countdown, or FinishNow paying diamonds,
 * ends in FinishWork, which rewards the player, clears saved state and empties the slots. Slot and
 * result sprite names double as state: "Question_Mark" or an empty name means an empty slot or no
 * recipe.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;

public class CraftSlot : MonoBehaviour {
	/// <summary>
	/// Selects which station this component is; it picks the save field CraftSlotOne to
	/// CraftSlotFour and the first word of every pending-list key.
	/// </summary>
	public enum _CraftList { CraftSlotOne, CraftSlotTwo, CraftSlotThree, CraftSlotFour}
	public _CraftList CraftList;

	public int FinishDay;
	public int FinishHour;
	public int FinishMinutes;
	/// <summary>
	/// Total craft duration in seconds, the sum of CraftDatabase.TotalSeconds for the three slot
	/// sprites; StartCrafting adds it to server time and FinishWork resets it to 0.
	/// </summary>
	public int FinishSeconds;
	/// <summary>
	/// Time left until FinishTimeStamp, recomputed on each TimeOut tick; once it reaches zero or
	/// below, the tick calls FinishWork.
	/// </summary>
	public TimeSpan FinishValue;
	/// <summary>
	/// True from StartCrafting or ReloadCrafting until CancelCraft or FinishWork.
	/// </summary>
	public bool isCrafting;
	/// <summary>
	/// Set by ReadyToCraft: true when the result sprite names a real recipe.
	/// </summary>
	public bool isFull;
	/// <summary>
	/// Only CheckingUnlock sets this; nothing in this class clears it again.
	/// </summary>
	public bool isUnlock;

	/// <summary>
	/// Number of result items FinishWork hands to the inventory and CheckMaterials shows in
	/// ResultAmountLabel; ReloadCrafting sets it to 5.
	/// </summary>
	public int Amount;
	public int UnlockLevel;
	/// <summary>
	/// XP added by FinishWork, in whole minutes between InitTimeStamp and FinishTimeStamp.
	/// </summary>
	public int ExpGain;

	/// <summary>
	/// The three ingredient slots, filled in the order One, Two, Three; their positions 1 to 3
	/// match the second word of the pending keys.
	/// </summary>
	public InventoryInfo One;
	public InventoryInfo Two;
	public InventoryInfo Three;
	public UISprite Result;
	public GameObject TimerObject;
	public GameObject InfoTimer;
	public GameObject UnlockObject;
	public GameObject CraftButton;
	public GameObject CraftCancel;
	
	public UILabel ResultAmountLabel;
	public UILabel TimerText;
	/// <summary>
	/// Holds the diamond price FinishNow parses: FinishSeconds right after StartCrafting, then
	/// whole minutes left while over a minute remains, and 1 in the last minute.
	/// </summary>
	public UILabel FinishDiamoundAmount;

	public UILabel InfoTimerText;
	/// <summary>
	/// Both stamps come from the save system's server time, so the countdown follows that clock
	/// rather than the device clock.
	/// </summary>
	DateTime InitTimeStamp;
	DateTime FinishTimeStamp;
	/// <summary>
	/// Id returned when the completion notification is scheduled; used to withdraw it on cancel or
	/// finish.
	/// </summary>
	int PushID;

	InventoryInfo GetLastInfo;

	/// <summary>
	/// Unlocks the station once the saved craft level reaches UnlockLevel by hiding the lock
	/// overlay; a lower level leaves it as it was.
	/// </summary>
	public void CheckingUnlock() {
		if (UnlockLevel <= DatabaseController.Instance.GetSaveSystem.CraftLevel) {
			NGUITools.SetActive(UnlockObject, false);
			isUnlock = true;

		}
	}

	/// <summary>
	/// Records that material Art sits in position _CraftSlot (1 to 3) of this station as station
	/// word + position word + "|" + Art, e.g. station Two, position 3, art "Raw Wood" gives
	/// "TwoThree|Raw Wood". Other position values write nothing.
	/// </summary>
	void SendToSave(int _CraftSlot, string Art) {
		var Position = 0;
		
		switch (CraftList) {
		case _CraftList.CraftSlotOne:
			switch (_CraftSlot) {
			case 1:
				// When the exact key is absent a new entry is appended, even if another art is
				// already stored for this position; when it is present, the first entry starting
				// with the position prefix is overwritten with the key.
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("OneOne|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("OneOne|" + Art);
				}else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("OneOne"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "OneOne|" + Art;
				}
				break;
			case 2:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("OneTwo|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("OneTwo|" + Art);
				}else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("OneTwo"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "OneTwo|" + Art;
				}

				break;
			case 3:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("OneThree|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("OneThree|" + Art);
				}else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("OneThree"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "OneThree|" + Art;
				}

				break;
			}
			break;
		// Stations Two to Four apply the same rule with their own first word.
		case _CraftList.CraftSlotTwo:
			switch (_CraftSlot) {
			case 1:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("TwoOne|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("TwoOne|" + Art);
				}else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("TwoOne"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "TwoOne|" + Art;
				}

				
				break;
			case 2:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("TwoTwo|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("TwoTwo|" + Art);
				} else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("TwoTwo"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "TwoTwo|" + Art;
				}
				
				break;
			case 3:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("TwoThree|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("TwoThree|" + Art);
				}else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("TwoThree"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "TwoThree|" + Art;
				}
				
				break;
			}
			break;
		case _CraftList.CraftSlotThree:
			switch (_CraftSlot) {
			case 1:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("ThreeOne|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("ThreeOne|" + Art);
				} else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("ThreeOne"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "ThreeOne|" + Art;
				}
				break;
			case 2:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("ThreeTwo|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("ThreeTwo|" + Art);
				} else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("ThreeTwo"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "ThreeTwo|" + Art;
				}
				break;
			case 3:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("ThreeThree|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("ThreeThree|" + Art);
				} else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("ThreeThree"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "ThreeThree|" + Art;
				}

				break;
			}
			break;
		case _CraftList.CraftSlotFour:
			switch (_CraftSlot) {
			case 1:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("FourOne|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("FourOne|" + Art);
				} else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("FourOne"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "FourOne|" + Art;
				}

				break;
			case 2:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("FourTwo|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("FourTwo|" + Art);
				} else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("FourTwo"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "FourTwo|" + Art;
				}
				break;
			case 3:
				if (!DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains("FourThree|" + Art)) {
					DatabaseController.Instance.GetSaveSystem.PendingCraftList.Add("FourThree|" + Art);
				} else {
						Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("FourThree"));
						DatabaseController.Instance.GetSaveSystem.PendingCraftList[Position] = "FourThree|" + Art;
				}

				break;
			}
			break;
		}
	}
	

	/// <summary>
	/// Moves one unit of the SendBack item into the first free ingredient slot, copying its art,
	/// sprite, type and inventory string.
	/// </summary>
	public void PlaceToSlot(InventoryInfo SendBack) {
		if (!One.isSlotTaken) {
			One.isSlotTaken = true;
			One.SlotArt = SendBack.SlotArt;
			One.SlotSprite.spriteName = SendBack.SlotArt;
			One.hasMultiples = SendBack.hasMultiples;
			One.SlotType = SendBack.SlotType;

			One.InventoryString = SendBack.InventoryString;
			One.SetIcon();
		
			// Each branch records the pending entry, re-runs the recipe lookup, and only then
			// takes one unit from the source stack.
			SendToSave(1, SendBack.SlotArt);
			CheckMaterials();
			SendBack.DecreaseAmount();
		
		}else if (!Two.isSlotTaken) {
			Two.isSlotTaken = true;
			Two.SlotArt = SendBack.SlotArt;
			Two.SlotSprite.spriteName = SendBack.SlotArt;
			Two.hasMultiples = SendBack.hasMultiples;
			Two.SlotType = SendBack.SlotType;

			Two.InventoryString = SendBack.InventoryString;
			Two.SetIcon();
			
			SendToSave(2, SendBack.SlotArt);
			CheckMaterials();
			SendBack.DecreaseAmount();
		}else if (!Three.isSlotTaken) {
			Three.isSlotTaken = true;
			Three.SlotArt = SendBack.SlotArt;
			Three.SlotSprite.spriteName = SendBack.SlotArt;
			Three.hasMultiples = SendBack.hasMultiples;
			Three.SlotType = SendBack.SlotType;

			Three.InventoryString = SendBack.InventoryString;
			Three.SetIcon();
			
			SendToSave(3, SendBack.SlotArt);
			CheckMaterials();
			SendBack.DecreaseAmount();
		}else {
			// All three slots are taken: an error sound plays and a "Full!" popup appears at the
			// last-hit UI element; nothing is moved.
			PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();

			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Craft", "[fff000]Full!", -1, UICamera.lastHit.transform.localPosition, 0));
			Debug.Log("its full");
		}
		

	}

	public void ReadyToCraft() {
		// A result of "Question_Mark" or empty means CheckMaterials found no recipe, so the button
		// is greyed and its collider disabled to block clicks; any other name enables it with a
		// blink and a sound.
		if ((Result.spriteName == "Question_Mark") || (Result.spriteName == string.Empty)) {
			ResultAmountLabel.text = string.Empty;
			CraftButton.GetComponent<UISprite>().color = Color.grey;
			CraftButton.GetComponent<BoxCollider>().enabled = false;
			isFull = false;
		}else {
			StartCoroutine(Blink(CraftButton.GetComponent<UISprite>()));
			PoolManager.Pools["ProjectileAudio"].Spawn("ButtonNotified", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();

			CraftButton.GetComponent<UISprite>().color = Color.white;
			CraftButton.GetComponent<BoxCollider>().enabled = true;
			isFull = true;
		}
		
		// Slot occupancy is re-derived from each slot's sprite name, so after FinishWork resets
		// the sprites to "Question_Mark" every slot reads as free again.
		if ((One.SlotSprite.spriteName == string.Empty) || (One.SlotSprite.spriteName == "Question_Mark")) {
			One.isSlotTaken = false;
		}else {
			One.isSlotTaken = true;
		}

		if ((Two.SlotSprite.spriteName == string.Empty) || (Two.SlotSprite.spriteName == "Question_Mark")) {
			Two.isSlotTaken = false;
		}else {
			Two.isSlotTaken = true;
		}

		if ((Three.SlotSprite.spriteName == string.Empty) || (Three.SlotSprite.spriteName == "Question_Mark")) {
			Three.isSlotTaken = false;
		}else {
			Three.isSlotTaken = true;
		}
	}

	/// <summary>
	/// Alternates the sprite between blue and orange ten times at 0.1 seconds each, about two
	/// seconds in all, and always leaves it orange.
	/// </summary>
	IEnumerator Blink(UISprite Button) {

		for (int i = 0; i < 10; i++) {
			Button.spriteName = "Block_Blue";
			yield return new WaitForSeconds(.1f);
			Button.spriteName = "Block_Orange";
			yield return new WaitForSeconds(.1f);

		}
		Button.spriteName = "Block_Orange";
	}

	/// <summary>
	/// Takes a material back out of slot GetInfo.InventoryID (1 to 3): removes its exact pending
	/// key, built as in SendToSave, returns one unit to the inventory as a Material with GetInfo
	/// passed along, and re-checks the recipe. If the key is not in the list, Remove leaves the
	/// list unchanged.
	/// </summary>
	public void ReturnObject(InventoryInfo GetInfo) {
		int _SlotID = GetInfo.InventoryID;
		string _SlotArt = GetInfo.SlotArt;
		
		switch (CraftList) {
		case _CraftList.CraftSlotOne:
			switch (_SlotID) {
			case 1:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("OneOne|" + _SlotArt);
				break;
			case 2:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("OneTwo|" + _SlotArt);
				break;
			case 3:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("OneThree|" + _SlotArt);
				break;
			}
			break;
		case _CraftList.CraftSlotTwo:
			switch (_SlotID) {
			case 1:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("TwoOne|" + _SlotArt);
				break;
			case 2:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("TwoTwo|" + _SlotArt);
				break;
			case 3:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("TwoThree|" + _SlotArt);
				break;
			}
			break;
		case _CraftList.CraftSlotThree:
			switch (_SlotID) {
			case 1:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("ThreeOne|" + _SlotArt);
				break;
			case 2:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("ThreeTwo|" + _SlotArt);
				break;
			case 3:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("ThreeThree|" + _SlotArt);
				break;
			}
			break;
		case _CraftList.CraftSlotFour:
			switch (_SlotID) {
			case 1:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("FourOne|" + _SlotArt);
				break;
			case 2:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("FourTwo|" + _SlotArt);
				break;
			case 3:
				DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove("FourThree|" + _SlotArt);
				break;
			}
			break;
		}

		
		
		Inventory.Instance.SendToInventory(_SlotArt, 1, InventoryInfo._SlotType.Material, GetInfo);
		CheckMaterials();
	}

	/// <summary>
	/// Recomputes duration and result from the three slot sprite names; e.g. three sprites each
	/// worth 60 seconds give FinishSeconds 180. CheckDatabase also receives this station.
	/// </summary>
	public void CheckMaterials() {
		FinishSeconds = CraftDatabase.Instance.TotalSeconds(One.SlotSprite.spriteName) + CraftDatabase.Instance.TotalSeconds(Two.SlotSprite.spriteName) + CraftDatabase.Instance.TotalSeconds(Three.SlotSprite.spriteName);


		Result.spriteName = CraftDatabase.Instance.CheckDatabase(One.SlotSprite.spriteName, Two.SlotSprite.spriteName, Three.SlotSprite.spriteName, this);
		ResultAmountLabel.text = Amount.ToString();

		Debug.Log("FinishSeconds: " + FinishSeconds.ToString());
		// ReadyToCraft reads the Result sprite set above, so it must run after the lookup.
		ReadyToCraft();
	}

	public void StartCrafting() {
		InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;
		// Finish is start plus FinishSeconds, so TimeDiff below equals FinishSeconds and ExpGain
		// is its whole minutes: 150 seconds gives TotalMinutes 2.5, truncated to 2.
		FinishTimeStamp = InitTimeStamp.AddSeconds(FinishSeconds);
		
		FinishDiamoundAmount.text = FinishSeconds.ToString();

		isCrafting = true;

		
		TimeSpan TimeDiff = FinishTimeStamp - InitTimeStamp;
		ExpGain = (int)TimeDiff.TotalMinutes;

		NGUITools.SetActive(CraftCancel.gameObject, true);
		NGUITools.SetActive(TimerObject, true);
		NGUITools.SetActive(InfoTimer, true);

		// TimeOut then runs once per second until CancelCraft or FinishWork cancels it.
		InvokeRepeating("TimeOut", 0f, 1f);

		PoolManager.Pools["ProjectileAudio"].Spawn("SawCraft", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();


		// Saves "<result sprite>|<finish time>" in this station's field; CancelCraft and
		// FinishWork empty it again.
		switch (CraftList) {
		case _CraftList.CraftSlotOne:
			DatabaseController.Instance.GetSaveSystem.CraftSlotOne = Result.spriteName + "|" + FinishTimeStamp.ToString();
			break;
		case _CraftList.CraftSlotTwo:
			DatabaseController.Instance.GetSaveSystem.CraftSlotTwo = Result.spriteName + "|" + FinishTimeStamp.ToString();
			break;
		case _CraftList.CraftSlotThree:
			DatabaseController.Instance.GetSaveSystem.CraftSlotThree = Result.spriteName + "|" + FinishTimeStamp.ToString();
			break;
		case _CraftList.CraftSlotFour:
			DatabaseController.Instance.GetSaveSystem.CraftSlotFour = Result.spriteName + "|" + FinishTimeStamp.ToString();
			break;
		}

		// The notification fires after the craft duration in seconds; its id lets CancelCraft and
		// FinishWork withdraw it.
		PushID = AndroidNotificationManager.Instance.ScheduleLocalNotification("Craft Complete!", "Island Heart: I've finished crafting your block.", (int)TimeDiff.TotalSeconds);

		if (DatabaseController.Instance.GetSaveSystem.PendingCraftList.Count <= 0) {
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.Clear();
		}
		
		NGUITools.SetActive(CraftButton.gameObject, false);

		DatabaseController.Instance.GetSaveSystem.SaveAll();
	}

	/// <summary>
	/// Refills the ingredient slots from a result name. Only "Light Wood" is mapped, to three "Raw
	/// Wood"; for any other name the slots keep their current SlotArt. Every slot is then marked
	/// taken, shown with its art and made clickable.
	/// </summary>
	void LoadFromResultSprite(string Sprite_Name) {
		switch (Sprite_Name) {
		case "Light Wood":
			One.SlotArt = "Raw Wood";
			Two.SlotArt = "Raw Wood";
			Three.SlotArt = "Raw Wood";
			break;

		}

		One.isSlotTaken = true;
		One.SlotSprite.spriteName = One.SlotArt;

		One.GetComponent<BoxCollider>().enabled = true;

		Two.isSlotTaken = true;
		Two.SlotSprite.spriteName = Two.SlotArt;
		Two.GetComponent<BoxCollider>().enabled = true;


		Three.isSlotTaken = true;
		Three.SlotSprite.spriteName = Three.SlotArt;
		Three.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Resumes a saved craft from its result sprite and finish time. InitTimeStamp is the current
	/// server time, so ExpGain counts only the minutes still left, e.g. 30 minutes remaining gives
	/// 30 XP. Amount is fixed at 5.
	/// </summary>
	public void ReloadCrafting(string ResultName, DateTime getDate) {
		Result.spriteName = ResultName;


		InitTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;

		FinishTimeStamp = getDate;

		isCrafting = true;		
		Amount = 5;
		
		TimeSpan TimeDiff = FinishTimeStamp - InitTimeStamp; 
		ExpGain = (int)TimeDiff.TotalMinutes;
		
		NGUITools.SetActive(TimerObject, true);
		NGUITools.SetActive(InfoTimer, true);

		InvokeRepeating("TimeOut", 0f, 1f);
		
	}

	/// <summary>
	/// Stops the countdown and notification, clears this station's saved job and brings back the
	/// craft button. The ingredient slots, their pending entries, Result and FinishSeconds stay as
	/// they are, and nothing returns to the inventory.
	/// </summary>
	public void CancelCraft() {
		if (IsInvoking("TimeOut")) {
			CancelInvoke("TimeOut");
		}
		AndroidNotificationManager.Instance.CancelLocalNotification(PushID, true);


		switch (CraftList) {
		case _CraftList.CraftSlotOne:
			DatabaseController.Instance.GetSaveSystem.CraftSlotOne = string.Empty;
			break;
		case _CraftList.CraftSlotTwo:
			DatabaseController.Instance.GetSaveSystem.CraftSlotTwo = string.Empty;
			break;
		case _CraftList.CraftSlotThree:
			DatabaseController.Instance.GetSaveSystem.CraftSlotThree = string.Empty;
			break;
		case _CraftList.CraftSlotFour:
			DatabaseController.Instance.GetSaveSystem.CraftSlotFour = string.Empty;
			break;
		}

		NGUITools.SetActive(InfoTimer, false);
		NGUITools.SetActive(TimerObject, false);
		NGUITools.SetActive(CraftCancel, false);
		NGUITools.SetActive(CraftButton, true);
		
		isCrafting = false;

		DatabaseController.Instance.GetSaveSystem.SaveAll();
	}

	/// <summary>
	/// Pays the label's diamond price to end the craft at once, e.g. "45" costs 45 diamonds; a
	/// price of 0 becomes 1. With too few diamonds nothing happens. Convert.ToInt32 throws if the
	/// label is not a number.
	/// </summary>
	public void FinishNow() {
		int DiaPrice = Convert.ToInt32(FinishDiamoundAmount.text);

		if (DiaPrice == 0) {
			DiaPrice = 1;
		}
		
		if (DatabaseController.Instance.GetSaveSystem.DiamondAmount >= DiaPrice) {
			DatabaseController.Instance.GetSaveSystem.DiamondAmount -= DiaPrice;
			FinishWork ();
		}
	}

	void FinishWork() {

		// The count is raised before the achievement checks, so the thresholds below compare the
		// total including this craft.
		DatabaseController.Instance.GetSaveSystem.CraftedBlocks++;

		AndroidNotificationManager.Instance.CancelLocalNotification (PushID, true);
		
		
		// The first finished craft shows "The Crafter", and 50 and 200 crafted blocks show the
		// next two, each only while not yet earned.
		if (!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("The Crafter")) {
			AchievementManager.Instance.DisplayAchievement("The Crafter");
		}
		
		if (!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("The Hobbyist") && (DatabaseController.Instance.GetSaveSystem.CraftedBlocks >= 50)) {
			AchievementManager.Instance.DisplayAchievement("The Hobbyist");
		}
		
		if (!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("The Blocksmith") && (DatabaseController.Instance.GetSaveSystem.CraftedBlocks >= 200)) {
			AchievementManager.Instance.DisplayAchievement("The Blocksmith");
		}
		
		if (IsInvoking("TimeOut")) {
			CancelInvoke("TimeOut");
		}

		// Blinks on-screen button index 2; WaveSet's list must hold at least three buttons.
		StartCoroutine(Blink(WaveSet.Instance.OnScreenButtons[2].GetComponent<UISprite>()));

		int Position = 0;

		// All three pending entries of this station must exist: FindIndex returns -1 when none
		// starts with the prefix, and RemoveAt(-1) throws ArgumentOutOfRangeException, which stops
		// the rest of this method.
		switch (CraftList) {
		case _CraftList.CraftSlotOne:
			DatabaseController.Instance.GetSaveSystem.CraftSlotOne = string.Empty;
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("OneOne"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("OneTwo"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("OneThree"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);

			break;
		case _CraftList.CraftSlotTwo:
			DatabaseController.Instance.GetSaveSystem.CraftSlotTwo = string.Empty;
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("TwoOne"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("TwoTwo"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("TwoThree"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			break;
		case _CraftList.CraftSlotThree:
			DatabaseController.Instance.GetSaveSystem.CraftSlotThree = string.Empty;
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("ThreeOne"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("ThreeTwo"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("ThreeThree"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			break;
		case _CraftList.CraftSlotFour:
			DatabaseController.Instance.GetSaveSystem.CraftSlotFour = string.Empty;
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("FourOne"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("FourTwo"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);
			
			Position = DatabaseController.Instance.GetSaveSystem.PendingCraftList.FindIndex(x => x.StartsWith("FourThree"));
			DatabaseController.Instance.GetSaveSystem.PendingCraftList.RemoveAt(Position);

			break;
		}

		
		DatabaseController.Instance.GetSaveSystem.XP += ExpGain;

		// The result goes in as a Wall item, Amount at once, with no source slot.
		Inventory.Instance.SendToInventory(Result.spriteName, Amount, InventoryInfo._SlotType.Wall, null);
		PoolManager.Pools["ProjectileAudio"].Spawn("CraftFinish", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();

		NGUITools.SetActive(CraftCancel.gameObject, false);
		NGUITools.SetActive(CraftButton.gameObject, true);
		NGUITools.SetActive(TimerObject, false);
		NGUITools.SetActive(InfoTimer, false);

		isCrafting = false;

		// Sprites are reset before ReadyToCraft so it finds no result, greys the button and marks
		// every slot free.
		One.SlotSprite.spriteName = "Question_Mark";
		Two.SlotSprite.spriteName = "Question_Mark";
		Three.SlotSprite.spriteName = "Question_Mark";
		Result.spriteName = "Question_Mark";
		
		One.isSlotTaken = false;
		Two.isSlotTaken = false;
		Three.isSlotTaken = false;


		One.SetEmpty();
		Two.SetEmpty();
		Three.SetEmpty();

		FinishSeconds = 0;

		ReadyToCraft();

		DatabaseController.Instance.GetSaveSystem.SaveAll();
	}

	/// <summary>
	/// Formats a number with at least two digits, three from 100 up. A double is rounded, so
	/// TotalHours 2.4 gives "02", and a Minutes value of 7 gives "07".
	/// </summary>
	string StringText(double intValue) {
		if (intValue >= 100) {
			return intValue.ToString("000");
		}else if ((intValue >= 10) && (intValue <= 100)) {
			return intValue.ToString("00");
		}else {
			return intValue.ToString("00");
		}
	}
	

	/// <summary>
	/// Per-second tick. From one hour up it shows whole hours and prices in total minutes, e.g. 2 h
	/// 24 min shows "02Hrs" and costs 144. From one minute up it shows mm:ss, still priced in
	/// minutes. Below a minute it shows seconds at a price of 1.
	/// </summary>
	void TimeOut() {
		FinishValue = FinishTimeStamp.Subtract(DatabaseController.Instance.GetSaveSystem.ServerTimeStamp);

		if (FinishValue.TotalHours >= 1) {
			TimerText.text = StringText(FinishValue.TotalHours) + "Hrs";
			InfoTimerText.text = StringText(FinishValue.TotalHours) + "Hrs";
			// Convert.ToInt16 rounds TotalMinutes to the nearest whole number and throws
			// OverflowException above 32767 minutes.
			FinishDiamoundAmount.text = Convert.ToInt16 (FinishValue.TotalMinutes).ToString();
		}else if (FinishValue.TotalMinutes >= 1) {
			TimerText.text = StringText(FinishValue.Minutes) + ":" + StringText(FinishValue.Seconds);
			InfoTimerText.text = StringText(FinishValue.Minutes) + ":" + StringText(FinishValue.Seconds);
			FinishDiamoundAmount.text = Convert.ToInt16 (FinishValue.TotalMinutes).ToString();
		}else {
			TimerText.text = StringText(FinishValue.Seconds) + "s";
			InfoTimerText.text = StringText(FinishValue.Seconds) + "s";
			FinishDiamoundAmount.text = "1";
			
			// Using <= 0 also catches ticks that land after the finish time; FinishWork cancels
			// this repeating call, so it completes only once.
			if (FinishValue.TotalSeconds <= 0) {
				FinishWork();
			}
		}
	}

}
