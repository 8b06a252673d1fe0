using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's whole record in memory (DatabaseController.GetSaveSystem). VitalData fills it from the
/// server, SaveAll sends it back through DatabaseController.SaveToDataBase, and the server clock
/// (ServerTimeStamp) ticks here once a second.
/// </summary>
public class SaveSystem : MonoBehaviour {

	public static SaveSystem Instance;

	//Account
	// Empty, not null, as Unity serializes a scene object's strings: the gift mail sends them all.
	public string PlayerID = string.Empty;
	public string PlayerName = string.Empty;
	public string FacebookID = string.Empty;
	public string TwitterID = string.Empty;
	public string GoogleID = string.Empty;
	public bool NewPlayer;
	public string BuildIndex = string.Empty;
	public Texture2D MyProfilePic;
	public Dictionary<string,object> FriendsList = new Dictionary<string, object>();
	public Dictionary<string,GameObject> SelectedInvite = new Dictionary<string, GameObject>();

	//Saved record
	public ObscuredInt XP;
	public ObscuredInt CraftLevel;
	public ObscuredInt VIPlevel;
	public ObscuredInt Level;
	public ObscuredInt MaxWorker;
	public ObscuredInt MaxEnergy;
	public ObscuredInt MaxHealth;
	public ObscuredInt DyMaxEnergy;
	public ObscuredInt DyMaxHealth;
	public ObscuredInt GoldAmount;
	public ObscuredInt HammerLevel;
	public ObscuredInt InventoryLevel;
	public ObscuredInt DiamondAmount;
	public ObscuredInt PurchaseDiamondAmount;
	public ObscuredInt EarnDiamondAmount;
	public ObscuredInt CurrentWave;
	public ObscuredInt SkillPoints;
	public ObscuredInt TotalSkillPoints;
	public ObscuredInt GiftAmount;
	public ObscuredInt FireAttribute;
	public ObscuredInt WindAttribute;
	public ObscuredInt WaterAttribute;
	public ObscuredInt EarthAttribute;
	public ObscuredInt LightAttribute;
	public ObscuredInt DarkAttribute;
	public ObscuredInt RealTurretIndex;
	public ObscuredInt ShopIndex;
	public ObscuredInt FakeTurretIndex;
	public ObscuredInt ClaimedFacebookLogin;
	public ObscuredInt ClaimedGoogleLogin;
	public ObscuredInt ClaimedFacebookCRE;
	public ObscuredInt ClaimedFacebookLikeApp;
	public int VideoAdsCounter;
	public int TurretSold;
	public int CraftedBlocks;

	public string EnergyTimer = string.Empty;
	public string LifeTimer = string.Empty;
	public string MasterShotTimer = string.Empty;
	public string CraftSlotOne = string.Empty;
	public string CraftSlotTwo = string.Empty;
	public string CraftSlotThree = string.Empty;
	public string CraftSlotFour = string.Empty;
	public string VideoAdsTimer = string.Empty;
	public string GiftTimer = string.Empty;
	public string ShareTimer = string.Empty;

	public List<string> TodayGift = new List<string>();
	public List<string> DestroyBlock = new List<string>();
	public List<string> PlaceBlock = new List<string>();
	public List<string> TurretString = new List<string>();
	public List<string> FakeTurretString = new List<string>();
	public List<string> BlockTimer = new List<string>();
	public List<string> InventoryItem = new List<string>();
	public List<string> EquiptList = new List<string>();
	public List<string> PendingCraftList = new List<string>();
	public List<string> PaymentID = new List<string>();
	public List<string> EarnedAchievement = new List<string>();

	//Server clock, moved on a second at a time by ClockingDown
	public DateTime ServerTimeStamp;

	//Island while playing (not saved)
	public int DyMaxWorker;
	public int DyPopCap;
	public int DyMail;
	public int DyCurrentInventory = 1;
	public int GiftReward;
	public int MasterShotAmmo;
	public bool DyUpdate;
	public bool isFocus = true;
	public float RateOfFire;
	public EventInfoList PlayerAbilityInfo = new EventInfoList();
	public TurretAI HoldTurretAI;
	public List<GameObject> HoldTurret = new List<GameObject>();
	public List<GameObject> PendingBlock = new List<GameObject>();

	void Awake(){
		Instance = this;
	}

	void OnApplicationFocus(bool focus){
		isFocus = focus;
	}

	public ObscuredInt EncryptInt(int value){
		return value;
	}

	public int DecryptInt(ObscuredInt value){
		return value;
	}

	/// <summary>
	/// Empties the record before VitalData fills it again, and the island's counters that the
	/// island rebuilds. PlayerID and PlayerName are set just before VitalData and stay.
	/// </summary>
	public void ClearAllFields(){
		NewPlayer = false;
		FacebookID = string.Empty;
		XP = 0; CraftLevel = 0; VIPlevel = 0; Level = 0;
		MaxWorker = 0; MaxEnergy = 0; MaxHealth = 0; DyMaxEnergy = 0; DyMaxHealth = 0;
		GoldAmount = 0; HammerLevel = 0; InventoryLevel = 0; DiamondAmount = 0;
		PurchaseDiamondAmount = 0; EarnDiamondAmount = 0; CurrentWave = 0;
		SkillPoints = 0; TotalSkillPoints = 0; GiftAmount = 0;
		FireAttribute = 0; WindAttribute = 0; WaterAttribute = 0; EarthAttribute = 0; LightAttribute = 0; DarkAttribute = 0;
		RealTurretIndex = 0; ShopIndex = 0; FakeTurretIndex = 0;
		ClaimedFacebookLogin = 0; ClaimedGoogleLogin = 0; ClaimedFacebookCRE = 0; ClaimedFacebookLikeApp = 0;
		VideoAdsCounter = 0; TurretSold = 0; CraftedBlocks = 0;

		EnergyTimer = string.Empty; LifeTimer = string.Empty; MasterShotTimer = string.Empty;
		CraftSlotOne = string.Empty; CraftSlotTwo = string.Empty; CraftSlotThree = string.Empty; CraftSlotFour = string.Empty;
		VideoAdsTimer = string.Empty; GiftTimer = string.Empty; ShareTimer = string.Empty;

		TodayGift.Clear(); DestroyBlock.Clear(); PlaceBlock.Clear(); TurretString.Clear(); FakeTurretString.Clear();
		BlockTimer.Clear(); InventoryItem.Clear(); EquiptList.Clear(); PendingCraftList.Clear(); PaymentID.Clear();
		EarnedAchievement.Clear();

		DyUpdate = false;
		DyMaxWorker = 0;
		DyPopCap = 0;
		DyMail = 0;
		HoldTurretAI = null;
		HoldTurret.Clear();
		PendingBlock.Clear();
	}

	public void StartInvokeServerTime(){
		if(!IsInvoking("ClockingDown")){
			InvokeRepeating("ClockingDown", 1f, 1f);
		}
	}

	void ClockingDown(){
		ServerTimeStamp = ServerTimeStamp.AddSeconds(1);
	}

	public IEnumerator LoadFromWeb(){
		yield break;
	}

	public void SaveAll(){
		DatabaseController.Instance.SaveToDataBase(false, 0);
	}

	/// <summary>
	/// Records a placed turret as ID|Icon|Turret|Level|Kills|x|y|z (the layout TurretAI rewrites),
	/// keeps the turret in HoldTurret and returns the record.
	/// </summary>
	public string SaveTurrets(int TurretID, string IconString, int TurretLevel, int CurrentKill, Vector3 Position, GameObject Turret){
		string delimiter = "|";
		string newString = TurretID + delimiter + IconString + delimiter + "Turret" + delimiter + TurretLevel + delimiter + CurrentKill +
			delimiter + Position.x + delimiter + Position.y + delimiter + Position.z;
		TurretString.Add(newString);
		if(!HoldTurret.Contains(Turret)){
			HoldTurret.Add(Turret);
		}
		return newString;
	}

	/// <summary>
	/// Records a turret being built or upgraded. Its record took RealTurretIndex as the turret's ID
	/// (BuildScript.BeingWorked), so the next build gets the next index.
	/// </summary>
	public void SaveFakeTurret(string FakeString){
		FakeTurretString.Add(FakeString);
		RealTurretIndex += 1;
	}

	/// <summary>
	/// Takes a turret off the island: its record leaves TurretString, the turret leaves HoldTurret
	/// and goes back to the "Turrets" pool it was spawned from.
	/// </summary>
	public void RemoveTurret(string turretString, GameObject Turret){
		TurretString.Remove(turretString);
		HoldTurret.Remove(Turret);
		PoolManager.Pools["Turrets"].Despawn(Turret.transform);
	}

	/// <summary>
	/// A turret's population cost, the same amounts as BuildScript.AddRemoveDyPopAccordingToString.
	/// </summary>
	public int PopCheck(string IconString){
		switch(IconString){
		case "TurretGun":
			return 1;
		case "TurretFlame":
			return 2;
		case "TurretTesla":
			return 3;
		case "TurretMissile":
			return 3;
		case "TurretSniper":
			return 4;
		case "TurretSonic":
			return 5;
		default:
			return 0;
		}
	}

	public void GetKillAmount(int Exp, int Gold){
		XP += Exp;
		GoldAmount += Gold;
	}
}
