/*
 * Connects the game to the GameSparks backend and keeps the player's account data as a singleton
 * that survives scene loads. At startup it waits for the server, then picks a sign-in route from
 * PlayerPrefs. The routes are a stored username login, a stored social choice, or the social
 * button for a new registration or a Facebook or Google connection. The sign-in paths here end by
 * fetching account details and passing their script data to VitalData, which fills the shared
 * SaveSystem and compares server and client versions to decide whether to show the launch button
 * or load scene 1. SaveToDataBase and VisitPlayerWorld send the SaveSystem back as a save event,
 * and server times from responses restart its clock. Gift mail, mail retrieval and deletion,
 * premium pricing, analytics and Google receipts are further request wrappers whose callbacks
 * update NGUI widgets, with OkToProceed gating the startup coroutines.
 */
using UnityEngine;
using GameSparks.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat;
using Facebook.MiniJSON;
using Facebook.Unity;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using PathologicalGames;
using System.Linq;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// The inspector references (GetSaveSystem, GetPayment, GetPromo, GameCommunityCenter, GUIBlocker)
/// must be assigned in the first scene, because the request callbacks below use them without null
/// checks.
/// </summary>
public class DatabaseController : MonoBehaviour {
	#region Constructors & Destructors
	// Flags for keeping database intact
	public static DatabaseController _Instance;
		
	/// <summary>
	/// When false, SendAnalyticEvent sends nothing outside the editor; the other requests in this
	/// class do not check it.
	/// </summary>
	public bool useGameSpark;
	public static bool FullyLoaded;

	// Local Variables
	[HideInInspector]
	public string log;
	/// <summary>
	/// Holds the last availability value that the GameSparks availability event passed to GSStatus.
	/// </summary>
	public bool GameSparkStatus = false;
	
	/// <summary>
	/// appendLog mirrors each message into this label. Awake finds it by name, so it stays unset
	/// when Awake does not claim the instance.
	/// </summary>
	public UILabel LoadingText;
	private UILabel BuildVersion;
	/// <summary>
	/// VitalData compares these two: ClientVersion comes from the "Version" PlayerPrefs key,
	/// ServerVersion from the account script data.
	/// </summary>
	private string ClientVersion;
	private string ServerVersion;
    bool Relaunching = false;
    bool WasDisconnected;
	string SaveWeb = "https://games.example/playgames/BlockTowerDefense/ES2.php";
	/// <summary>
	/// Shared save object: VitalData fills it, SaveToDataBase and VisitPlayerWorld read it back,
	/// and several callbacks update its timers and lists.
	/// </summary>
	public SaveSystem GetSaveSystem;
	public GlobalPayment GetPayment;
    public PromoScript GetPromo;

	public CommunityConnection GameCommunityCenter;
	public EveryPlayService GetRecord;
	public DatabaseController() {
	}
	#endregion

	/// <summary>
	/// Static accessor used across the game; it wraps _Instance with no checks, so it reads null
	/// before Awake claims the instance and after OnDestroy clears it.
	/// </summary>
	public static DatabaseController Instance {
		get { return DatabaseController._Instance; }
		set { DatabaseController._Instance = value; }
	}
    
	public Texture VisitPlayerProfileImage;
	public GameObject MainRoot;
	public GameObject GUIBlocker;
    /// <summary>
    /// Both are found by name in Awake. LaunchButton is shown once account data is ready;
    /// SocialButton is shown whenever a sign-in route fails or none is stored.
    /// </summary>
    GameObject LaunchButton;
    GameObject SocialButton;
	/// <summary>
	/// Base location that LoadBundle appends the bundle file name to.
	/// </summary>
	string BundleURL = "https://games.example/playgames/TowerBlockDefense/Bundle/"; 
	/// <summary>
	/// OkToProceed gates the startup coroutines. LoadMainScene clears it and waits until it is true
	/// again; LoadFromWeb clears it on timeout and then waits the same way; SetLaunchButton sets it
	/// true.
	/// </summary>
	[HideInInspector]
	public bool OkToProceed = true;
	/// <summary>
	/// The most recent level load started by LoadNewScene, polled each frame for its progress.
	/// </summary>
	AsyncOperation AsyncOp;
	public _NetWorkStatus	NetWorkStatus	=	_NetWorkStatus.Offline;
	public enum _NetWorkStatus { Online, Offline, Disconnected,Waiting }

	#region Setting Functions & Variables
	/// <summary>
	/// SendGoogleConnect sets this before starting the community-center connection.
	/// </summary>
	public bool UseGooglePlay;
	public bool MobileInAppInit;
	public bool FacebookisAuthenthicated;
	public bool GooglePlayAuthenthicated;
	public bool CommunityCenter;
	public bool UserLikes;
	/// <summary>
	/// Script data of the last account load. VitalData replaces it, and VisitPlayerWorld clears it
	/// and replaces it with the save response's data.
	/// </summary>
	public GSData PlayerData= new GSData();
	/// <summary>
	/// World data of the player being visited, filled from VisitPlayerWorld's WORLD_DATA response.
	/// </summary>
	public GSData VisitPlayerData= new GSData();

	#endregion

	#region Initiate Functions
	/// <summary>
	/// Claims the singleton only in scene 0 while no instance exists, keeps the object across scene
	/// loads, and looks up the startup widgets by name. GameObject.Find only returns active
	/// objects, and .gameObject or GetComponent on a null result throws. Those four objects must
	/// therefore exist and be active in scene 0 when Awake runs.
	/// </summary>
	private void Awake(){
		if(Instance == null && Application.loadedLevel == 0){
			Instance = this;
			DontDestroyOnLoad(gameObject);
            LaunchButton = GameObject.Find("LaunchButton").gameObject;
            SocialButton = GameObject.Find("SocialButton").gameObject;
			LoadingText = GameObject.Find("Label_Note").GetComponent<UILabel>();
			BuildVersion = GameObject.Find("Label_BuildVersion").GetComponent<UILabel>();
		}

	}

	/// <summary>
	/// Hides the launch button, fades the blocker out over 0.1 s, shows the save system's build
	/// index, and starts the server wait. The coroutine is started by its name, so
	/// StopCoroutine("LoadMainScene") can stop it.
	/// </summary>
	void Start(){
        NGUITools.SetActive(LaunchButton, false);
		Relaunching = false;
		TweenAlpha.Begin(GUIBlocker.gameObject, 0.1f, 0);
		appendLog("Searching block galaxy if world exist...");
		BuildVersion.text = GetSaveSystem.BuildIndex;
		StartCoroutine("LoadMainScene");
	}
    /// <summary>
    /// Disables the launch button's collider first so a second tap cannot start another load. It
    /// then fades the blocker in over 0.3 s and loads scene 1, writing progress into the blocker's
    /// own label.
    /// </summary>
    public void LaunchGame()
    {
        LaunchButton.GetComponent<BoxCollider>().enabled = false;
        TweenAlpha.Begin(GUIBlocker.gameObject, 0.3f, 1);
        StartCoroutine(LoadNewScene(1, GUIBlocker.GetComponent<GUIBlockerContainer>().LoadingText));  
    }

    /// <summary>
    /// Starts an async load of LevelNum and rewrites the label each frame until progress reaches
    /// 0.89, where progress * 10 &lt; 8.9 stops holding. For example, progress 0.45 shows
    /// "Loading...45%", and progress 0.05 becomes 5, shown as "05" by the "00" format.
    /// </summary>
    public IEnumerator LoadNewScene(int LevelNum, UILabel AssignLoadingText)
    {
      
        AsyncOp = Application.LoadLevelAsync(LevelNum);
        while ((AsyncOp.progress * 10) < 8.9)
        {
          AssignLoadingText.text = "Loading..." + (AsyncOp.progress * 100).ToString("00") + "%";
          yield return new WaitForEndOfFrame();
        }

    }

	/// <summary>
	/// Keeps every message in log, one per line, and sends it to the Unity console with this object
	/// as context. Only the newest message is shown on LoadingText, and only while that label is
	/// set.
	/// </summary>
	public void appendLog(string s){
		log += s + "\n";
		Debug.Log(s, this);
		if(LoadingText != null){
			LoadingText.text = s;
		}
	}
	#endregion

    #region Database Save

    /// <summary>
    /// Sends a GameSparks analytics event keyed by AnalyticKey. In the editor it only logs a note,
    /// and with useGameSpark false it does nothing at all. The callback logs either success or the
    /// error JSON.
    /// </summary>
    public void SendAnalyticEvent(string AnalyticKey)
    {
		if(Application.isEditor){
			appendLog ("DatbaseController: SendAnalyticEvent: IN EDITOR MODE SENDING NOTHING.");
		}else{
	        if (useGameSpark)
	        {
	            GameSparks.Api.Requests.AnalyticsRequest AnalyticRequest = new GameSparks.Api.Requests.AnalyticsRequest();
	            AnalyticRequest.SetKey(AnalyticKey);
	            AnalyticRequest.Send((response) =>
	            {
	                if (response.HasErrors)
	                {
	                    appendLog("DatbaseController: SendAnalyticEvent: Error " + response.Errors.JSON.ToString());
	                }
	                else
	                {
	                    appendLog("DatbaseController: SendAnalyticEvent: " + AnalyticKey + " Success!");
	                }
	            });
	        }
		}
    }

    /// <summary>
    /// Copies an account's script data into the save system and then decides what the start screen
    /// does next. ClearAllFields runs first because the list keys below are appended to the save
    /// system's lists rather than assigned. Integer stats pass through EncryptInt before storage,
    /// and SaveToDataBase turns them back with DecryptInt.
    /// </summary>
    private void VitalData(GSData GSScriptData, string UserID, string DisplayName, bool reload, int level)
    {
        GetSaveSystem.ClearAllFields();
        PlayerData = GSScriptData;
		GetSaveSystem.PlayerID		  = UserID;
		// Casting the nullable results of GetBoolean and GetInt requires every unguarded key here
		// and below to be present. A null result makes the cast throw InvalidOperationException
		// and stops the load part-way.
		GetSaveSystem.NewPlayer		  =(bool)PlayerData.GetBoolean("AccountResult"); 
        // FacebookID is set only when the data holds an ExternalIDs object, and its "FB" entry is
        // then read without a further check.
        if (PlayerData.ContainsKey("ExternalIDs"))
        {
            GetSaveSystem.FacebookID = PlayerData.GetObject("ExternalIDs").GetString("FB");			
        }
        GetSaveSystem.XP              = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("XP"));
        GetSaveSystem.CraftLevel      = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("CraftLevel"));
        GetSaveSystem.VIPlevel		  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("VIPLevel"));
		GetSaveSystem.Level			  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("Level"));
		
        // Custom save variable
		GetSaveSystem.MaxWorker		  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("MaxWorker"));
		GetSaveSystem.MaxEnergy		  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("MaxEnergy"));
		GetSaveSystem.MaxHealth		  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("MaxHealth"));

		GetSaveSystem.DyMaxEnergy	  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("DyMaxEnergy"));
		GetSaveSystem.DyMaxHealth	  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("DyMaxHealth"));

		GetSaveSystem.GoldAmount      = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("GoldAmount"));
        GetSaveSystem.HammerLevel     = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("HammerLevel"));
        GetSaveSystem.InventoryLevel  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("InvLevel"));
        GetSaveSystem.DiamondAmount   = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("DiamondAmount"));
	
		GetSaveSystem.CurrentWave     = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("CurrentWave"));
				
		GetSaveSystem.SkillPoints     = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("SkillPoints"));
		GetSaveSystem.TotalSkillPoints= GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("TotalSkillPoints"));
		GetSaveSystem.GiftAmount	  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("GiftAmount"));
		 
		GetSaveSystem.FireAttribute   = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("Fire"));
		GetSaveSystem.WindAttribute   = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("Wind"));
		GetSaveSystem.WaterAttribute  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("Water"));
		GetSaveSystem.EarthAttribute  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("Earth"));
		GetSaveSystem.LightAttribute  = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("Light"));
		GetSaveSystem.DarkAttribute   = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("Dark"));
		
		GetSaveSystem.RealTurretIndex = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("RealTurretIndex"));
		GetSaveSystem.ShopIndex       = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("ShopIndex"));
		GetSaveSystem.FakeTurretIndex = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt("FakeTurretIndex"));
		
		GetSaveSystem.EnergyTimer 	  = PlayerData.GetString ("EnergyTimer");
		GetSaveSystem.LifeTimer		  = PlayerData.GetString ("LifeTimer");

		GetSaveSystem.MasterShotTimer = PlayerData.GetString ("MasterShotTimer");
		GetSaveSystem.CraftSlotOne    = PlayerData.GetString ("CraftSlotOne");
		GetSaveSystem.CraftSlotTwo    = PlayerData.GetString ("CraftSlotTwo");
		GetSaveSystem.CraftSlotThree  = PlayerData.GetString ("CraftSlotThree");
		GetSaveSystem.CraftSlotFour   = PlayerData.GetString ("CraftSlotFour");
		
		// Each list key is appended entry by entry into the matching save system list. That is why
		// the clear at the top must stay before these loops.
		foreach (string Gift in PlayerData.GetStringList ("TodayGift")) {
			GetSaveSystem.TodayGift.Add (Gift);
		}
		foreach (string Block in PlayerData.GetStringList ("DestroyedBlocks")) {
			GetSaveSystem.DestroyBlock.Add (Block);
		}
		foreach (string Block in PlayerData.GetStringList ("PlacedBlocks")) {
			GetSaveSystem.PlaceBlock.Add (Block);
		}
		foreach (string turretData in PlayerData.GetStringList ("TurretString")) {
			GetSaveSystem.TurretString.Add (turretData);
		}
		foreach (string turretData in PlayerData.GetStringList ("FakeTurretString")) {
			GetSaveSystem.FakeTurretString.Add (turretData);
		}
		foreach (string blockTime in PlayerData.GetStringList ("BlockTimers")) {
			GetSaveSystem.BlockTimer.Add (blockTime.ToString());
		}        
		foreach (string inventory in PlayerData.GetStringList ("InventoryList")) {
			GetSaveSystem.InventoryItem.Add (inventory);
		}
		foreach (string equipt in PlayerData.GetStringList ("EquiptList")) {
			GetSaveSystem.EquiptList.Add (equipt);
		}
		foreach (string item in PlayerData.GetStringList ("PendingCraftList")) {
			GetSaveSystem.PendingCraftList.Add (item);
		}
		foreach (string paymentID in PlayerData.GetStringList ("PaymentID")) {
			GetSaveSystem.PaymentID.Add (paymentID);
		}
		// The promo flags and the values below are applied only when their key is present.
		// GetPromo is not part of ClearAllFields, so an absent promo key leaves the flag as it was
		// before this call.
		if (PlayerData.GetBoolean ("FreeBuild") != null) {
			GetPromo.FreeBuild = (bool)PlayerData.GetBoolean("FreeBuild");
		}
		if (PlayerData.GetBoolean ("FreeUpgrade") != null) {
			GetPromo.FreeUpgrade = (bool)PlayerData.GetBoolean("FreeUpgrade");
		}
		if (PlayerData.GetBoolean ("FreeCraft") != null) {
			GetPromo.FreeCraft = (bool)PlayerData.GetBoolean("FreeCraft");
		}
		if (PlayerData.GetBoolean ("FreeHarvest") != null) {
			GetPromo.FreeHarvest = (bool)PlayerData.GetBoolean ("FreeHarvest");
		}

		// The claimed-reward counters are encrypted like the stats above; VideoAdsCounter,
		// TurretSold and CraftedBlocks further down are stored as plain ints.
		if (PlayerData.GetInt ("ClaimedFacebookLogin") != null) {
			GetSaveSystem.ClaimedFacebookLogin = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("ClaimedFacebookLogin"));
		}
		if (PlayerData.GetInt ("ClaimedGoogleLogin") != null) {
			GetSaveSystem.ClaimedGoogleLogin = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("ClaimedGoogleLogin"));
		}
		if (PlayerData.GetInt ("ClaimedFacebookCRE") != null) {
			GetSaveSystem.ClaimedFacebookCRE = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("ClaimedFacebookCRE"));
		}
		if (PlayerData.GetInt ("ClaimedFacebookLikeApp") != null) {
			GetSaveSystem.ClaimedFacebookLikeApp = GetSaveSystem.EncryptInt ((int)PlayerData.GetInt ("ClaimedFacebookLikeApp"));
		}
		if(PlayerData.GetString ("VideoAdsTimer") != null){
			GetSaveSystem.VideoAdsTimer = PlayerData.GetString ("VideoAdsTimer");
		}
		if(PlayerData.GetInt ("VideoAdsCounter") != null){
			GetSaveSystem.VideoAdsCounter = (int)PlayerData.GetInt ("VideoAdsCounter");
		}
        if (PlayerData.GetString("GiftTimer") != null)
        {
            GetSaveSystem.GiftTimer = PlayerData.GetString("GiftTimer");
        }
        if (PlayerData.GetString("ShareTimer") != null)
        {
            GetSaveSystem.ShareTimer = PlayerData.GetString("ShareTimer");
        }
		if(PlayerData.GetInt ("TurretSold") != null){
			GetSaveSystem.TurretSold = (int)PlayerData.GetInt ("TurretSold");
		}
		if(PlayerData.GetInt ("CraftedBlocks") !=  null){
			GetSaveSystem.CraftedBlocks = (int)PlayerData.GetInt ("CraftedBlocks");
		}
		
		// An achievement is added only when it is not already listed, so a name repeated in the
		// data is stored once.
		foreach (string item in PlayerData.GetStringList ("EarnAchievement")) {
			if(!GetSaveSystem.EarnedAchievement.Contains(item)){
				GetSaveSystem.EarnedAchievement.Add(item);
			}
		}
		// The server time seeds the save system's clock. Convert.ToDateTime parses it under the
		// current culture, so the server string must be in a form that culture accepts.
		ServerVersion = PlayerData.GetString("Version");
		string ServerTime = PlayerData.GetString("ServerTime");
		GetSaveSystem.ServerTimeStamp = Convert.ToDateTime(ServerTime);
		Debug.Log ("GameSpark ServerTime: "+ GetSaveSystem.ServerTimeStamp);
		GetSaveSystem.StartInvokeServerTime ();
		// Premium pack prices are requested on each account load. The request runs on its own
		// callback and does not hold up the version check below.
		GetPremiumContent();
        // Without an "Online" key nothing further happens here: neither the launch button nor the
        // offline panel is shown.
        if (PlayerData.GetBoolean("Online") != null)
        {
            if ((bool)PlayerData.GetBoolean("Online") == true){
                // The "Version" PlayerPrefs key records the last server version the client
                // accepted.
                if (PlayerPrefs.HasKey("Version")){
                    // See if Server version is the same as Client's.
                    ClientVersion = PlayerPrefs.GetString("Version");
                    // When the versions match, the launch button appears outside scene 1, and in
                    // scene 1 the scene is loaded again with progress on GUILogics' blocker label.
                    if (ClientVersion == ServerVersion)
                    {
                        Debug.Log("Client Version and Server Version Match!");
                        if (Application.loadedLevel != 1)
                        {
							appendLog("Retrieving user's data...Done!");
				            NGUITools.SetActive(LaunchButton, true);
                        }
                        else
                        {
                            StartCoroutine(LoadNewScene(1, GUILogics.Instance.GUIBlocker.GetComponent<GUIBlockerContainer>().LoadingText));    
                        }
                    
                    }
                    else
                    {
                        // On a mismatch the server version is stored and the data saved with
                        // follow-up 0, which reloads account details and runs VitalData again.
                        // Example: with stored "A" and server "B", "B" is written, the save
                        // completes, and the second VitalData run finds a match.
                        Debug.LogError("Client Version and Server Version MisMatch!");
                        if (PlayerData.GetBoolean("Online") != null){
                            PlayerPrefs.SetString("Version", ServerVersion);
                            SaveToDataBase(true, 0);
							appendLog("Retrieving user's data...Done!");
							NGUITools.SetActive(LaunchButton, true);
							
                        }
                    }
                }
                else
                {
					// With no Version key in PlayerPrefs, the server version is taken as the
					// client's and launch is allowed without a save.
					appendLog("Retrieving user's data...Done!..Unable to varify version. Setting Client Version.");
                    PlayerPrefs.SetString("Version", ServerVersion);
					NGUITools.SetActive(LaunchButton, true);
              		
                }


            }
            else
            {
                // When the server reports offline, the PushUpdate key only changes the log line.
                // Panel_Offline must be findable by name, and it is shown by setting its scale to
                // one.
                if (PlayerData.GetBoolean("PushUpdate") != null){
                    Debug.Log("Client Updating");
                }else{
                    Debug.Log("No need to update");
                }
                Debug.Log("Server is Offline");
                GameObject Goscreen = GameObject.Find("Panel_Offline").gameObject;
                Goscreen.transform.localScale = Vector3.one;
            }
        }
    }
	
	/// <summary>
	/// Does nothing when Awake never found LaunchButton. Otherwise it sets the button's visibility
	/// and sets OkToProceed true, which releases any coroutine waiting on it, then starts the
	/// GameSparks Facebook sign-in.
	/// </summary>
	public void SetLaunchButton(bool status){
		if(LaunchButton != null){
    		NGUITools.SetActive(LaunchButton, status);
    		OkToProceed = true;
    		ConnectGSFacebook();
	        appendLog("FacebookConnection: LoadFriendNameAndPic: End Reach!");
    	}
	}

    /// <summary>
    /// Reads the "PremContent" property and hands each diamond pack to GetPayment by index, in
    /// CoinCode order. Each call passes the encrypted amount, the price and currency strings, and
    /// the per-diamond price found under the player's currency code in the "EachDiamond" entry. A
    /// failed request is only logged.
    /// </summary>
    public void GetPremiumContent()
    {
        GetPropertyRequest PremiumRequest = new GetPropertyRequest();
        PremiumRequest.SetPropertyShortCode("PremContent");
        PremiumRequest.Send((response) =>
        {
            if (response.HasErrors)
            {
                Debug.Log("Get Prem Property failed: " + response.Errors.JSON.ToString()); // Print the Error to log.
            }
            else
            {
                string[]    CoinCode = new string[] { "HandfulOfDiamond", "SackOfDiamond", "PotOfDiamond", "ChestOfDiamond", "VaultOfDiamond", "CastleOfDiamond"};
                // i runs from 0 to 5 inclusive, one pass per CoinCode entry, so adding or removing
                // a pack means changing both the array and this bound.
                for (int i = 0; i <= 5; i++)
                {
					GetPayment.SetCoinContentFromGS(i,
					                                GetSaveSystem.EncryptInt((int)response.Property.GetGSData(CoinCode[i]).GetInt("Amount")), 
					                                response.Property.GetGSData(CoinCode[i]).GetString("Price"),
					                                response.Property.GetGSData(CoinCode[i]).GetString("Currency"), 
					                                response.Property.GetGSData("EachDiamond").GetString(GetPayment.userCurrency));

                }
            }
        });
    }

    /// <summary>
    /// Builds a full snapshot of the save system, decrypting each encrypted int, and sends it in a
    /// durable Save_Data event. On success the response's server time resets the save system's
    /// clock. When DoExtraPerameter is true, ParameterNumber 0 then reloads the account into
    /// VitalData; any other number does nothing more.
    /// </summary>
    public void SaveToDataBase(bool DoExtraPerameter, int ParameterNumber)
    {
        GSRequestData PlayerDataToSave = new GSRequestData();
            PlayerDataToSave.Add("FacebookID", GetSaveSystem.FacebookID);
            PlayerDataToSave.Add("TwitterID", GetSaveSystem.TwitterID);
            PlayerDataToSave.Add("GoogleID", GetSaveSystem.GoogleID);
            PlayerDataToSave.Add("PlayerID", GetSaveSystem.PlayerID);
            PlayerDataToSave.Add("isNewPlayer", false);
            PlayerDataToSave.Add("PlayerName", GetSaveSystem.PlayerName); 
            PlayerDataToSave.Add("Level", GetSaveSystem.DecryptInt (GetSaveSystem.Level));
            PlayerDataToSave.Add("SkillPoints", GetSaveSystem.DecryptInt (GetSaveSystem.SkillPoints));
            PlayerDataToSave.Add("TotalSkillPoints", GetSaveSystem.DecryptInt (GetSaveSystem.TotalSkillPoints));
			// Custom save variable
			PlayerDataToSave.Add("MaxWorker", GetSaveSystem.DecryptInt (GetSaveSystem.MaxWorker));
			PlayerDataToSave.Add("MaxEnergy", GetSaveSystem.DecryptInt (GetSaveSystem.MaxEnergy));
			PlayerDataToSave.Add("MaxHealth", GetSaveSystem.DecryptInt (GetSaveSystem.MaxHealth));
			PlayerDataToSave.Add("DyMaxEnergy", GetSaveSystem.DecryptInt (GetSaveSystem.DyMaxEnergy));
			PlayerDataToSave.Add("DyMaxHealth", GetSaveSystem.DecryptInt (GetSaveSystem.DyMaxHealth));
			PlayerDataToSave.Add("RealTurretIndex", GetSaveSystem.DecryptInt (GetSaveSystem.RealTurretIndex));
			PlayerDataToSave.Add("FakeTurretIndex", GetSaveSystem.DecryptInt (GetSaveSystem.FakeTurretIndex));
			PlayerDataToSave.Add("ShopIndex", GetSaveSystem.DecryptInt (GetSaveSystem.ShopIndex));
			PlayerDataToSave.Add("GoldAmount", GetSaveSystem.DecryptInt (GetSaveSystem.GoldAmount)); 
			PlayerDataToSave.Add("DiamondAmount",GetSaveSystem.DecryptInt (GetSaveSystem.DiamondAmount));
			PlayerDataToSave.Add("PurchaseDiamondAmount", GetSaveSystem.DecryptInt (GetSaveSystem.PurchaseDiamondAmount));
            PlayerDataToSave.Add("EarnDiamondAmount", GetSaveSystem.DecryptInt(GetSaveSystem.EarnDiamondAmount));
			PlayerDataToSave.Add("CurrentWave", GetSaveSystem.DecryptInt (GetSaveSystem.CurrentWave));
            PlayerDataToSave.Add("CraftLevel", GetSaveSystem.DecryptInt (GetSaveSystem.CraftLevel));
            PlayerDataToSave.Add("HammerLevel", GetSaveSystem.DecryptInt (GetSaveSystem.HammerLevel));
        	PlayerDataToSave.Add("InvLevel", GetSaveSystem.DecryptInt (GetSaveSystem.InventoryLevel));
            PlayerDataToSave.Add("VIPLevel", GetSaveSystem.DecryptInt (GetSaveSystem.VIPlevel));
            PlayerDataToSave.Add("XP", GetSaveSystem.DecryptInt (GetSaveSystem.XP));
			PlayerDataToSave.Add("Fire", GetSaveSystem.DecryptInt (GetSaveSystem.FireAttribute));
        	PlayerDataToSave.Add("Wind", GetSaveSystem.DecryptInt (GetSaveSystem.WindAttribute));
        	PlayerDataToSave.Add("Water", GetSaveSystem.DecryptInt (GetSaveSystem.WaterAttribute));
       		PlayerDataToSave.Add("Earth", GetSaveSystem.DecryptInt (GetSaveSystem.EarthAttribute));
        	PlayerDataToSave.Add("Light", GetSaveSystem.DecryptInt (GetSaveSystem.LightAttribute));
        	PlayerDataToSave.Add("Dark", GetSaveSystem.DecryptInt (GetSaveSystem.DarkAttribute));
        	PlayerDataToSave.Add("GiftAmount", GetSaveSystem.DecryptInt (GetSaveSystem.GiftAmount));
        	PlayerDataToSave.Add("LifeTimer", GetSaveSystem.LifeTimer);
        	PlayerDataToSave.Add("EnergyTimer", GetSaveSystem.EnergyTimer);
        	PlayerDataToSave.Add("MasterShotTimer", GetSaveSystem.MasterShotTimer);
        	PlayerDataToSave.Add("CraftSlotOne", GetSaveSystem.CraftSlotOne);
            PlayerDataToSave.Add("CraftSlotTwo", GetSaveSystem.CraftSlotTwo);
            PlayerDataToSave.Add("CraftSlotThree", GetSaveSystem.CraftSlotThree);
            PlayerDataToSave.Add("CraftSlotFour", GetSaveSystem.CraftSlotFour);
        	// The list keys use the names VitalData reads, for example DestroyBlock is saved as
        	// DestroyedBlocks, PlaceBlock as PlacedBlocks and InventoryItem as InventoryList.
        	// Renaming a key therefore needs both methods changed.
        	PlayerDataToSave.Add("TodayGift", GetSaveSystem.TodayGift);
			PlayerDataToSave.Add ("DestroyedBlocks", GetSaveSystem.DestroyBlock);
			PlayerDataToSave.Add ("TurretString", GetSaveSystem.TurretString);
			PlayerDataToSave.Add ("FakeTurretString", GetSaveSystem.FakeTurretString);
			PlayerDataToSave.Add ("PlacedBlocks", GetSaveSystem.PlaceBlock);
			PlayerDataToSave.Add ("InventoryList", GetSaveSystem.InventoryItem);
			PlayerDataToSave.Add ("EquiptList", GetSaveSystem.EquiptList);
			PlayerDataToSave.Add ("BlockTimers", GetSaveSystem.BlockTimer);
  			PlayerDataToSave.Add ("PendingCraftList", GetSaveSystem.PendingCraftList);
			PlayerDataToSave.Add ("PaymentID", GetSaveSystem.PaymentID);
		
					
			// The claimed counters are decrypted here because VitalData encrypted them on load;
			// the ad, gift and share timers and plain counters go out as stored.
			PlayerDataToSave.Add ("ClaimedFacebookLogin", GetSaveSystem.DecryptInt (GetSaveSystem.ClaimedFacebookLogin));
			PlayerDataToSave.Add ("ClaimedGoogleLogin", GetSaveSystem.DecryptInt (GetSaveSystem.ClaimedGoogleLogin));
			PlayerDataToSave.Add ("ClaimedFacebookCRE", GetSaveSystem.DecryptInt (GetSaveSystem.ClaimedFacebookCRE));
			PlayerDataToSave.Add ("ClaimedFacebookLikeApp",GetSaveSystem.DecryptInt (GetSaveSystem.ClaimedFacebookLikeApp));
			PlayerDataToSave.Add ("VideoAdsTimer", GetSaveSystem.VideoAdsTimer);
			PlayerDataToSave.Add ("VideoAdsCounter", GetSaveSystem.VideoAdsCounter);
            PlayerDataToSave.Add("GiftTimer", GetSaveSystem.GiftTimer);
            PlayerDataToSave.Add("ShareTimer", GetSaveSystem.ShareTimer);
			PlayerDataToSave.Add ("CraftedBlocks", GetSaveSystem.CraftedBlocks);
			PlayerDataToSave.Add ("TurretSold", GetSaveSystem.TurretSold);
			PlayerDataToSave.Add ("EarnAchievement", GetSaveSystem.EarnedAchievement);
			
        LogEventRequest_Save_Data Save_Data = new LogEventRequest_Save_Data();
        Save_Data.SetDurable(true);
        Save_Data.Set_SAVEDATA(PlayerDataToSave);
        Save_Data.Send((response) =>
        {

            if (response.HasErrors)
            {
                // A failed save is only reported as an analytics event; the extra parameter step
                // below runs only after a successful save.
                SendAnalyticEvent("SavedPlayerData_Error");
            }
            else
            {
				string ServerTime = response.ScriptData.GetString("ServerTime");
				GetSaveSystem.ServerTimeStamp = Convert.ToDateTime(ServerTime);
				GetSaveSystem.StartInvokeServerTime();
                if (DoExtraPerameter == true)
                {
                    // Follow-up 0 reads the account back so VitalData runs on the data just saved;
                    // VitalData's version-mismatch branch relies on this to reach the matched
                    // case.
                    switch (ParameterNumber)
                    {
                        case 0:
                            AccountDetailsRequest AccountDetails = new AccountDetailsRequest();
                            AccountDetails.SetMaxResponseTimeInSeconds(15);
                            AccountDetails.SetMaxQueueTimeInSeconds(10);
                            AccountDetails.Send((responseDetail) =>
                            {
                                if (responseDetail.HasErrors)
                                {
                                    SendAnalyticEvent("NewAccount_Error");
                                }
                                else
                                {
									GetSaveSystem.PlayerID = responseDetail.UserId;
	                                VitalData(responseDetail.ScriptData, responseDetail.UserId, responseDetail.DisplayName, false, 0);
                                }
                            });
                            break;

                        
                        default:
                            break;
                    }
                }
            }
					
        });

    }

    /// <summary>
    /// Registers a push notification id with the player's GameSparks account.
    /// </summary>
    public void PushRegistration(string id)
    {
        PushRegistrationRequest PushRequest = new PushRegistrationRequest();
        PushRequest.SetPushId(id);
        PushRequest.Send((result) =>
        {
            if (result.HasErrors)
            {
            }
            else
            {
            }
        });

    }
	#endregion
	#region Other Operations
	/// <summary>
	/// Waits for the save system's own web load, then for Facebook login, showing friend-download
	/// progress on the bar. TimeOut counts frames spent not downloading, not seconds, because each
	/// pass waits only for the end of a frame. After 60 such frames, OkToProceed is cleared and the
	/// loop exits. Example: 30 of 120 friends gives 3000 / 120 = 25, so the bar shows 0.25.
	/// </summary>
	IEnumerator LoadFromWeb(){
		int TimeOut = 60;
		UIProgressBar GetProgress = GameObject.Find("Sprite_ProgressBar").GetComponent<UIProgressBar>();
		appendLog("Waiting for facebook connection");
		TimeOut	   = 60;
		yield return StartCoroutine(GetSaveSystem.LoadFromWeb());
        while (FacebookConnection.LoggedIn != true)
        {
			if(FacebookConnection.Instance.isDownloading){
				float LoadedFriends = FacebookConnection.Instance.FriendCount;
				float LoadedTimesHundred = LoadedFriends * 100;
				float PercentLoaded = LoadedTimesHundred / FacebookConnection.Instance.FriendCountTotal;
				GetProgress.value = PercentLoaded*.01f;
				appendLog("Facebook is downloading profile content.."+FacebookConnection.Instance.FriendCount+"/"+FacebookConnection.Instance.FriendCountTotal);
			}else{
				TimeOut--;
				if(TimeOut <= 0){
					Debug.LogError("Unable to connect to facebook..");
					OkToProceed									= false;
					break;
				}
			}
            yield return new WaitForEndOfFrame();
            
        }
		GetProgress.value = 1f;
		appendLog("Retrieving user's data...");

        // After a timeout this waits until something sets OkToProceed true again, such as
        // SetLaunchButton, and only then shows the launch button.
        while (!OkToProceed)
        {

            yield return null;
        }
		appendLog("ALL DONE!...");
	    NGUITools.SetActive(LaunchButton , true);
		
		yield return new WaitForFixedUpdate();
	}	
	/// <summary>
	/// Hides the social button so it cannot start a second login, then starts the mobile Facebook
	/// login on FacebookConnection.
	/// </summary>
	public void SendFacebookConnect(){
        NGUITools.SetActive(SocialButton, false);
		FacebookConnection.Instance.StartMobileFacebook();
	}

	/// <summary>
	/// Marks Google Play as the chosen route before starting the community-center connection.
	/// </summary>
	public void SendGoogleConnect(){
		UseGooglePlay = true;
		GameCommunityCenter.GameCenterConnect();
	}	

	/// <summary>
	/// Signs in to GameSparks with the auth token held by the Google Play manager, as a durable
	/// request with display-name sync and SwitchIfPossible set. Success loads the account through
	/// VitalData; failure is logged and reported as an analytics event.
	/// </summary>
	public void GSSendGoogleConnect(){
		GooglePlusConnectRequest GoogleConnect = new GooglePlusConnectRequest();
		GoogleConnect.SetAccessToken (SA_Singleton<GooglePlayManager>.Instance.loadedAuthToken);
		GoogleConnect.SetMaxQueueTimeInSeconds(20);
        GoogleConnect.SetMaxResponseTimeInSeconds(30);
        GoogleConnect.SetDurable(true);
        GoogleConnect.SetSyncDisplayName(true);
        GoogleConnect.SetSwitchIfPossible (true);
		GoogleConnect.Send((response) =>
		              {
			if (response.HasErrors){
				SendAnalyticEvent("Google RegistrationError");
				Debug.Log("GameSpark Google Registration Error");
			}
			else
			{
				GetSaveSystem.PlayerID = response.UserId;
				VitalData(response.ScriptData, response.UserId, response.DisplayName, false, 0);
				appendLog("DatabaseController: SendGameSparkConnect: Account Login!");
			}
		}); 
	}
    /// <summary>
    /// Registers a new device account whose name is "Player" plus a random number from 1000000 to
    /// 9999999, such as "Player4821937", with the device's unique identifier as password. The pair
    /// is stored in PlayerPrefs under GSUserName and GSPassword, which LoadMainScene uses to log in
    /// on later starts. Account details then load into VitalData, and a registration error shows
    /// the social button again.
    /// </summary>
    public void SendGameSparkConnect()
    {
        NGUITools.SetActive(SocialButton, false);
        RegistrationRequest Registration = new RegistrationRequest();
        string User = "Player" + NGUITools.RandomRange(1000000, 9999999);
        Registration.SetDisplayName(User);
        Registration.SetUserName(User);
        Registration.SetPassword(SystemInfo.deviceUniqueIdentifier);
        Registration.Send((response) =>
        {
            if (response.HasErrors)
            {
                SendAnalyticEvent("RegistrationError");
                Debug.Log("GameSpark Registration Error");
                NGUITools.SetActive(SocialButton, true);
            }
            else
            {
                PlayerPrefs.SetString("GSUserName", User);
                PlayerPrefs.SetString("GSPassword", SystemInfo.deviceUniqueIdentifier);
                GetSaveSystem.PlayerName = User;
                AccountDetailsRequest AccountDetails = new AccountDetailsRequest();
                AccountDetails.SetMaxResponseTimeInSeconds(15);
                AccountDetails.SetMaxQueueTimeInSeconds(10);
                AccountDetails.Send((responseDetail) =>
                {
                    if (responseDetail.HasErrors)
                    {
                        SendAnalyticEvent("NewAccount_Error");
                        appendLog("DatabaseController: GetAccount: Error in getting player's account. Message: " + responseDetail.Errors.JSON.ToString());
                    }
                    else
                    {
						GetSaveSystem.PlayerID = responseDetail.UserId;
                        VitalData(responseDetail.ScriptData, responseDetail.UserId, responseDetail.DisplayName, false, 0);
                        appendLog("DatabaseController: SendGameSparkConnect: Account Login!");
                    }


                });
            }
        });
    }
    
    /// <summary>
    /// Closes the account-exists popup without linking: it activates the blocker object, re-enables
    /// the on-screen buttons and hides the popup.
    /// </summary>
    public void LinkGSToFacebookDecline()
    {
        NGUITools.SetActive(GUILogics.Instance.GUIBlocker, true);
        WaveSet.Instance.EnableOnScreenButtons();
        NGUITools.SetActive(GuiLabels.Instance.SocialAccountPopup, false);
    }

    // Link account with GameSpark
    public void LinkGSToFacebookAccepted()
    {
        
        // Sends SOCIALCONNECT with CheckIfExist false and the Facebook user id. Only a
        // "CleanAccount" result of "Success" continues, by ending the session, connecting with the
        // Facebook token as a separate player, and loading that account with VitalData. A failure
        // at the social request, session end or Facebook connect deactivates the blocker again.
        TweenAlpha.Begin(GUILogics.Instance.GUIBlocker, 0.3f, 1);
        LogEventRequest_SOCIALCONNECT LinkRequest = new LogEventRequest_SOCIALCONNECT();
        GSRequestData Bundle = new GSRequestData();
        Bundle.AddBoolean("CheckIfExist", false);
        Bundle.AddString("FID", AccessToken.CurrentAccessToken.UserId);
        LinkRequest.Set_SID(Bundle);
        LinkRequest.Send((response) =>
        {
            if (response.HasErrors)
            {
                NGUITools.SetActive(GUILogics.Instance.GUIBlocker, false);
            }
            else
            {
                string Results = response.ScriptData.GetString("CleanAccount");
                if (Results == "Success")
                {
                    // The Facebook connect is sent only after EndSession succeeds, and it uses
                    // DoNotLinkToCurrentPlayer true and SwitchIfPossible false with 60-second
                    // queue and response limits.
                    EndSessionRequest EndSession = new EndSessionRequest();
                    EndSession.Send((endResponse) =>
                    {
                        if (endResponse.HasErrors)
                        {
                            NGUITools.SetActive(GUILogics.Instance.GUIBlocker, false);
                        }
                        else
                        {
                            FacebookConnectRequest FacebookConnect = new FacebookConnectRequest();
                            FacebookConnect.SetAccessToken(AccessToken.CurrentAccessToken.TokenString);
                            FacebookConnect.SetDurable(true);
                            FacebookConnect.SetDoNotLinkToCurrentPlayer(true);
                            FacebookConnect.SetSwitchIfPossible(false);
                            FacebookConnect.SetMaxQueueTimeInSeconds(60);
                            FacebookConnect.SetMaxResponseTimeInSeconds(60);
                            FacebookConnect.SetSyncDisplayName(true);
                            FacebookConnect.Send((facebookresponse) =>
                            {
                                if (facebookresponse.HasErrors)
                                {
                                    NGUITools.SetActive(GUILogics.Instance.GUIBlocker, false);
                                    SendAnalyticEvent("FacebookConnect_Error");
                                    appendLog("DatabaseController: FacebookConnect: Unable to Connect with Facebook. Message: " + facebookresponse.Errors.JSON.ToString());
                                }
                                else
                                {
                                    AccountDetailsRequest AccountDetails = new AccountDetailsRequest();
                                    AccountDetails.SetMaxResponseTimeInSeconds(15);
                                    AccountDetails.SetMaxQueueTimeInSeconds(10);
                                    AccountDetails.Send((responseDetail) =>
                                    {
                                        if (responseDetail.HasErrors)
                                        {
                                            SendAnalyticEvent("GetAccount_Error");
                                            appendLog("DatabaseController: GetAccount: Error in getting player's account. Message: " + responseDetail.Errors.JSON.ToString());
                                        }
                                        else
                                        {
                                            // This path passes reload true and level 1, while the
                                            // other sign-in paths pass false and 0.
                                            VitalData(responseDetail.ScriptData, responseDetail.UserId, responseDetail.DisplayName, true, 1);
                                            appendLog("DatabaseController: GetAccount: Account Loaded!!");
                                        }
                                    });
                                }
                            });
                        }
                    });
                }
                else
                {
                    NGUITools.SetActive(GUILogics.Instance.GUIBlocker, false);
                }
            }
        });
        
    }

    // Link account with GameSpark
    public void LinkGSAccountToFacebook()
    {
        // Sends SOCIALCONNECT with CheckIfExist true to learn whether a player already exists for
        // this Facebook id. If one does, the popup shows that account's level and wave with the
        // player's own profile picture, and the on-screen buttons are disabled. If none does,
        // scene 1 loads again. An error hides the blocker and plays the UIError sound from the
        // ProjectileAudio pool at the camera's position.
        TweenAlpha.Begin(GUILogics.Instance.GUIBlocker, 0.3f, 1);
        LogEventRequest_SOCIALCONNECT LinkRequest = new LogEventRequest_SOCIALCONNECT();
        GSRequestData Bundle = new GSRequestData();
        Bundle.AddBoolean("CheckIfExist", true);
        Bundle.AddString("FID", AccessToken.CurrentAccessToken.UserId);
        LinkRequest.Set_SID(Bundle);
        LinkRequest.Send((response) =>
        {
            if (response.HasErrors)
            {
                NGUITools.SetActive(GUILogics.Instance.GUIBlocker, false);
                PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();

            }
            else
            {
                // AccountExist must be present in the script data, since casting a null nullable
                // bool throws.
                bool AccountExist = (bool)response.ScriptData.GetBoolean("AccountExist");
                if (AccountExist == true)
                {
                    WaveSet.Instance.DisableOnScreenButtons();
                    TweenAlpha.Begin(GUILogics.Instance.GUIBlocker, 0.3f, 0);

                    GuiLabels.Instance.AccountExistLevel.text = response.ScriptData.GetInt("Level").ToString();
                    GuiLabels.Instance.AccountExistWave.text = response.ScriptData.GetInt("CurrentWave").ToString();
					GuiLabels.Instance.AccountTexture.mainTexture = GetSaveSystem.MyProfilePic;
                    GuiLabels.Instance.SocialAccountPopup.transform.localPosition = Vector3.zero;
                    NGUITools.SetActive(GuiLabels.Instance.SocialAccountPopup, true);
                }
                else
                {
                    StartCoroutine(LoadNewScene(1, GUILogics.Instance.GUIBlocker.GetComponent<GUIBlockerContainer>().LoadingText));

                    
                }
            }
        });


    }

    // Connect with Facebook
    public void ConnectGSFacebook()
    {
        // Signs in to GameSparks with the current Facebook access token as its own player, with
        // DoNotLinkToCurrentPlayer true, SwitchIfPossible false and 60-second limits. The log
        // states only whether a token is present, not the token itself. A connect failure shows
        // the social button again; success loads account details into VitalData.
        appendLog("DatabaseController: FacebookConnect: Preparing GS Connection");
        FacebookConnectRequest FacebookConnect = new FacebookConnectRequest();
        appendLog("Access Token: " + (string.IsNullOrEmpty(AccessToken.CurrentAccessToken.TokenString) ? "none" : "set"));
        FacebookConnect.SetAccessToken(AccessToken.CurrentAccessToken.TokenString);
        FacebookConnect.SetDurable(true);
        FacebookConnect.SetDoNotLinkToCurrentPlayer(true);
        FacebookConnect.SetSwitchIfPossible(false);
        FacebookConnect.SetMaxQueueTimeInSeconds(60);
        FacebookConnect.SetMaxResponseTimeInSeconds(60);
        FacebookConnect.SetSyncDisplayName(true);
        FacebookConnect.Send((facebookresponse) =>
        {
            if (facebookresponse.HasErrors)
            {
                NGUITools.SetActive(SocialButton, true);
                SendAnalyticEvent("FacebookConnect_Error");
                appendLog("DatabaseController: FacebookConnect: Unable to Connect with Facebook. Message: " + facebookresponse.Errors.JSON.ToString());
            }
            else
            {
                AccountDetailsRequest AccountDetails = new AccountDetailsRequest();
                AccountDetails.SetMaxResponseTimeInSeconds(15);
                AccountDetails.SetMaxQueueTimeInSeconds(10);
                AccountDetails.Send((responseDetail) =>
                {
                    if (responseDetail.HasErrors)
                    {
                        SendAnalyticEvent("GetAccount_Error");
                        appendLog("DatabaseController: GetAccount: Error in getting player's account. Message: " + responseDetail.Errors.JSON.ToString());
                    }
                    else
                    {
                            VitalData(responseDetail.ScriptData, responseDetail.UserId, responseDetail.DisplayName, false, 0);
                            appendLog("DatabaseController: GetAccount: Account Loaded!!");
                        
                    }


                });
            }
        });
    }
    #endregion
    /// <summary>
    /// Handler for GS.GameSparksAvailable, subscribed in LoadMainScene and removed in OnDestroy. It
    /// records the status but acts only in scene 1. Losing the connection fades the blocker in over
    /// 1 s; regaining it fades the blocker out and fetches server time.
    /// </summary>
    private void GSStatus(bool status)
	{
		GameSparkStatus = status;
        switch (Application.loadedLevel)
        {
            case 1:
                if (!status)
                {
                    TweenAlpha.Begin(GUILogics.Instance.GUIBlocker, 1, 1);
                }
				else
				{
                    TweenAlpha.Begin(GUILogics.Instance.GUIBlocker, 1, 0);
            
                    if (Application.loadedLevel == 1)
                    {
                        LogEventRequest_SERVER_TIME ServerTimeRequest = new LogEventRequest_SERVER_TIME();
                        ServerTimeRequest.Send((TimeResult) =>
                        {
                            if (TimeResult.HasErrors)
                            {
                            }
                            else
                            {
                                string ServerTime = TimeResult.ScriptData.GetString("ServerTime");
								GetSaveSystem.ServerTimeStamp = Convert.ToDateTime(ServerTime);
                                Debug.Log ("GameSpark ServerTime: "+ GetSaveSystem.ServerTimeStamp);
                                // ClockingDown is started to repeat every second only when it is
                                // not already being invoked, so repeated reconnects do not stack
                                // several timers.
                                if (!GetSaveSystem.IsInvoking("ClockingDown"))
                                {
                                    GetSaveSystem.InvokeRepeating("ClockingDown", 0f, 1f);
                                }
                            }
                        });
                    }
                    else
                    {

                    }
                    
				}
                break;
        }
	}

	#region Start Game / Connection 
	/// <summary>
	/// Waits up to about 60 seconds for GameSparks, counting down once per second and calling
	/// GS.Initialise again whenever the count is a multiple of ten (50, 40, 30, 20, 10 and 0).
	/// After the count reaches 0, the next check ends the coroutine with the offline message. Once
	/// the server is available, it subscribes GSStatus and picks a sign-in route from PlayerPrefs.
	/// </summary>
	public IEnumerator LoadMainScene(){
		appendLog("Waiting for game server to become availiable");
		int TimeOut 									= 60;
		UIProgressBar GetProgress						= GameObject.Find("Sprite_ProgressBar").GetComponent<UIProgressBar>();
		while(GS.Available != true){
			if(TimeOut <=0){
				TimeOut								= 0;
				appendLog("We apologize but the Game Server is Offline...Switching to alternative server.");
				yield break;
			}
			TimeOut--;
			appendLog("Contacting Game Server: Time:[FF0000]"+TimeOut+"[-] sec");
			yield return new WaitForSeconds(1);
			if(TimeOut%10 == 0){
				GS.Initialise(GS.GSPlatform);
			}
		}
		GS.GameSparksAvailable										+= GSStatus;
		// OkToProceed is cleared so the wait below holds while the community-center connection
		// runs, until something sets it true; without a PlayCenter key it is set at once.
		OkToProceed									= false;
        if (PlayerPrefs.HasKey("PlayCenter"))
        {
			TweenAlpha.Begin(GUIBlocker.gameObject, 0.3f, 1);
		    GameCommunityCenter.GameCenterConnect();
		}else{
        	OkToProceed 								= true;
		}

		while(OkToProceed != true){
			yield return new WaitForFixedUpdate();
		}
		TweenAlpha.Begin(GUIBlocker.gameObject, 0.3f, 0);

		// With no SocialConnect key, a stored GSUserName logs in with the saved credentials and
		// loads the account. With neither key, the social button is shown for a first sign-in.
		if(!PlayerPrefs.HasKey("SocialConnect")){
			if(PlayerPrefs.HasKey("GSUserName")){
				AuthenticationRequest Login						= new AuthenticationRequest();
				Login.SetUserName(PlayerPrefs.GetString("GSUserName"));
				Login.SetPassword(PlayerPrefs.GetString("GSPassword"));
				Login.Send((response) =>{
					// A failed login only brings back the social button; the stored credentials
					// remain in PlayerPrefs.
					if (response.HasErrors){
						Debug.Log("Unable to login to Gamespark. Going To Retry");
						NGUITools.SetActive(SocialButton, true);
					}
					else{
						GetSaveSystem.PlayerName = PlayerPrefs.GetString("GSUserName");
						AccountDetailsRequest AccountDetails = new AccountDetailsRequest();
						AccountDetails.SetMaxResponseTimeInSeconds(15);
						AccountDetails.SetMaxQueueTimeInSeconds(10);
						AccountDetails.Send((responseDetail) =>
						                    {
							if (responseDetail.HasErrors){
								SendAnalyticEvent("NewAccount_Error");
								appendLog("DatabaseController: GetAccount: Error in getting player's account. Message: " + responseDetail.Errors.JSON.ToString());
							}else{
								VitalData(responseDetail.ScriptData, responseDetail.UserId, responseDetail.DisplayName, false, 0);
								appendLog("DatabaseController: SendGameSparkConnect: New Account Created!");
							}
							
							
						});        
					}
				});
			}else{
				NGUITools.SetActive(SocialButton, true);
			}
		}
		else
		{
			// SocialConnect 1 starts the Facebook connection; 2, 4 and 5 end the coroutine with no
			// further action here; any other value shows the social button.
			switch (PlayerPrefs.GetInt("SocialConnect"))
			{
			case 1:
				FacebookConnection.Instance.StartConnection();
				yield break;

			case 2:
				yield break;

			case 4:
				yield break;

			case 5:
				yield break;

			default:
				NGUITools.SetActive(SocialButton, true);
				yield break;
			}
		}
		
	}
	#endregion

    /// <summary>
    /// Last step of the asset path: logs completion and shows the launch button.
    /// </summary>
    public void AssetLoaded()
    {
        appendLog("ALL DONE!...");
        NGUITools.SetActive(LaunchButton, true);
    }

	// Final extras before we allow game content to load.
	IEnumerator LoadBundle(){
        // In scene 1 the tutorial buttons are greyed, with colliders off, while the bundle
        // downloads, and they are restored only when the download ends without an error. Passing
        // version 1 to LoadFromCacheOrDownload lets a cached copy of that version be used instead
        // of a new download. In scene 0 progress is logged as a whole percent, so 0.437 becomes
        // 43.7 and shows 43%.
        Debug.Log("Additional Asset is nulled!");
		#region Extras
		if (Application.loadedLevel == 1) {
			int ChildCount 									= GuiLabels.Instance.TutObjecGroup.childCount;
			for (int x = 0; x < ChildCount; x++) {
				GuiLabels.Instance.TutObjecGroup.GetChild(x).GetComponent<BoxCollider> ().enabled 		= false;
				GuiLabels.Instance.TutObjecGroup.GetChild(x).GetComponent<UISprite> ().color 			= Color.grey;
			}
		}
		WWW www 											= WWW.LoadFromCacheOrDownload(BundleURL+"AndroidBundle.unity3d" , 1);
		while(www.isDone == false){
			float DataItemProgression 						= www.progress * 100;
            switch (Application.loadedLevel)
            {
                case 0:
                  appendLog("Downloading Additional Assets..."+Mathf.FloorToInt(DataItemProgression)+"%");
                    break;

                case 1:
                    break;

    
            }
			yield return new WaitForFixedUpdate ();
		}
		
		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log(www.error);
		}else{
			if(Application.loadedLevel == 1){
				int ChildCount 									= GuiLabels.Instance.TutObjecGroup.childCount;
				for (int x = 0; x < ChildCount; x++) {
					GuiLabels.Instance.TutObjecGroup.GetChild(x).GetComponent<BoxCollider> ().enabled 		= true;
					GuiLabels.Instance.TutObjecGroup.GetChild(x).GetComponent<UISprite> ().color 			= Color.white;
				}
			}
		}
		#endregion
	}

    /// <summary>
    /// Logs a refused or closed permission window and shows the social button again so another
    /// route can be chosen.
    /// </summary>
    public void PermissionDenied()
    {
        appendLog("Result: Player denied permission or closed permission window.");
        NGUITools.SetActive(SocialButton, true);
    }

    /// <summary>
    /// Saves the current player's progress first, then asks WORLD_DATA for the player identified by
    /// FacebookID and loads scene 2 if that player has an island. This save sends a smaller set
    /// than SaveToDataBase: no player or social ids, none of the claimed counters, and no ad, gift,
    /// share, crafted, sold or achievement values.
    /// </summary>
    public void VisitPlayerWorld(string FacebookID)
    {
        TweenAlpha.Begin(GUILogics.Instance.GUIBlocker, 0.3f, 1);
		GSRequestData PlayerDataToSave = new GSRequestData();
            PlayerDataToSave.Add("isNewPlayer", false);
            PlayerDataToSave.Add("PlayerName", GetSaveSystem.PlayerName);
            PlayerDataToSave.Add("Level", GetSaveSystem.DecryptInt (GetSaveSystem.Level));
            PlayerDataToSave.Add("SkillPoints", GetSaveSystem.DecryptInt (GetSaveSystem.SkillPoints));
       		PlayerDataToSave.Add("TotalSkillPoints", GetSaveSystem.DecryptInt (GetSaveSystem.TotalSkillPoints));
			// Custom save variable
			PlayerDataToSave.Add("MaxWorker", GetSaveSystem.DecryptInt (GetSaveSystem.MaxWorker));
			PlayerDataToSave.Add("MaxEnergy", GetSaveSystem.DecryptInt (GetSaveSystem.MaxEnergy));
			PlayerDataToSave.Add("MaxHealth", GetSaveSystem.DecryptInt (GetSaveSystem.MaxHealth));
			PlayerDataToSave.Add("DyMaxEnergy", GetSaveSystem.DecryptInt (GetSaveSystem.DyMaxEnergy));
			PlayerDataToSave.Add("DyMaxHealth", GetSaveSystem.DecryptInt (GetSaveSystem.DyMaxHealth));
			PlayerDataToSave.Add("RealTurretIndex", GetSaveSystem.DecryptInt (GetSaveSystem.RealTurretIndex));
			PlayerDataToSave.Add("FakeTurretIndex", GetSaveSystem.DecryptInt (GetSaveSystem.FakeTurretIndex));
			PlayerDataToSave.Add("ShopIndex", GetSaveSystem.DecryptInt (GetSaveSystem.ShopIndex));
			PlayerDataToSave.Add("GoldAmount", GetSaveSystem.DecryptInt (GetSaveSystem.GoldAmount)); 
			PlayerDataToSave.Add("DiamondAmount",GetSaveSystem.DecryptInt (GetSaveSystem.DiamondAmount));
			PlayerDataToSave.Add("PurchaseDiamondAmount", GetSaveSystem.DecryptInt (GetSaveSystem.PurchaseDiamondAmount));
            PlayerDataToSave.Add("EarnDiamondAmount", GetSaveSystem.DecryptInt(GetSaveSystem.EarnDiamondAmount));
			PlayerDataToSave.Add("CurrentWave", GetSaveSystem.DecryptInt (GetSaveSystem.CurrentWave));
            PlayerDataToSave.Add("CraftLevel", GetSaveSystem.DecryptInt (GetSaveSystem.CraftLevel));
            PlayerDataToSave.Add("HammerLevel", GetSaveSystem.DecryptInt (GetSaveSystem.HammerLevel));
        	PlayerDataToSave.Add("InvLevel", GetSaveSystem.DecryptInt (GetSaveSystem.InventoryLevel));
            PlayerDataToSave.Add("VIPLevel", GetSaveSystem.DecryptInt (GetSaveSystem.VIPlevel));
            PlayerDataToSave.Add("XP", GetSaveSystem.DecryptInt (GetSaveSystem.XP));
			PlayerDataToSave.Add("Fire", GetSaveSystem.DecryptInt (GetSaveSystem.FireAttribute));
        	PlayerDataToSave.Add("Wind", GetSaveSystem.DecryptInt (GetSaveSystem.WindAttribute));
        	PlayerDataToSave.Add("Water", GetSaveSystem.DecryptInt (GetSaveSystem.WaterAttribute));
       		PlayerDataToSave.Add("Earth", GetSaveSystem.DecryptInt (GetSaveSystem.EarthAttribute));
        	PlayerDataToSave.Add("Light", GetSaveSystem.DecryptInt (GetSaveSystem.LightAttribute));
        	PlayerDataToSave.Add("Dark", GetSaveSystem.DecryptInt (GetSaveSystem.DarkAttribute));
        	PlayerDataToSave.Add("GiftAmount", GetSaveSystem.DecryptInt (GetSaveSystem.GiftAmount));
        	PlayerDataToSave.Add("LifeTimer", GetSaveSystem.LifeTimer);
        	PlayerDataToSave.Add("EnergyTimer", GetSaveSystem.EnergyTimer);
        	PlayerDataToSave.Add("MasterShotTimer", GetSaveSystem.MasterShotTimer);
        	PlayerDataToSave.Add("CraftSlotOne", GetSaveSystem.CraftSlotOne);
            PlayerDataToSave.Add("CraftSlotTwo", GetSaveSystem.CraftSlotTwo);
            PlayerDataToSave.Add("CraftSlotThree", GetSaveSystem.CraftSlotThree);
            PlayerDataToSave.Add("CraftSlotFour", GetSaveSystem.CraftSlotFour);
        	PlayerDataToSave.Add("TodayGift", GetSaveSystem.TodayGift);
			PlayerDataToSave.Add ("DestroyedBlocks", GetSaveSystem.DestroyBlock);
			PlayerDataToSave.Add ("TurretString", GetSaveSystem.TurretString);
			PlayerDataToSave.Add ("FakeTurretString", GetSaveSystem.FakeTurretString);
			PlayerDataToSave.Add ("PlacedBlocks", GetSaveSystem.PlaceBlock);
			PlayerDataToSave.Add ("InventoryList", GetSaveSystem.InventoryItem);
			PlayerDataToSave.Add ("EquiptList", GetSaveSystem.EquiptList);
			PlayerDataToSave.Add ("BlockTimers", GetSaveSystem.BlockTimer);
			PlayerDataToSave.Add ("PendingCraftList", GetSaveSystem.PendingCraftList);
			PlayerDataToSave.Add ("PaymentID", GetSaveSystem.PaymentID);
         
			LogEventRequest_Save_Data Save_Data = new LogEventRequest_Save_Data();

            Save_Data.SetDurable(true);
            Save_Data.Set_SAVEDATA(PlayerDataToSave);
            Save_Data.Send((response) =>
            {
                
                if (response.HasErrors)
                {
                    SendAnalyticEvent("SavedPlayerData_Error");
                }
                else
                {
					// PlayerData's dictionary is emptied, and the field is then pointed at the
					// save response's script data.
					PlayerData.BaseData.Clear();
					PlayerData = response.ScriptData; // Update your ScriptData
					LogEventRequest_WORLD_DATA WorldDataRequest = new LogEventRequest_WORLD_DATA();
					WorldDataRequest.Set_PlayerID(FacebookID);
					WorldDataRequest.Send((worldResponse) =>{
						bool Success = true;
						// A failed world request re-enables and whitens the last pressed button
						// and fades the blocker out.
						if (worldResponse.HasErrors){
							Debug.Log("VisitWorld: "+ worldResponse.Errors);
							GUILogics.Instance.LastButton.GetComponent<BoxCollider>().enabled = true;
		        			GUILogics.Instance.LastButton.GetComponent<UISprite>().color = Color.white;
							TweenAlpha.Begin(GUILogics.Instance.GUIBlocker, 0.3f, 0);
						}else{
							VisitPlayerData				= worldResponse.ScriptData; // Update your ScriptData
							// HasIsland is compared as a nullable bool, so a missing key counts as
							// no island. Before scene 2 loads, the save system's DyUpdate flag, Dy
							// counters and HoldTurret list are reset to false, zero and empty.
							if (VisitPlayerData.GetBoolean("HasIsland") == Success){
                                GetSaveSystem.DyUpdate = false;
                                 GetSaveSystem.HoldTurret.Clear();
                                 GetSaveSystem.DyMaxWorker = 0;
                                 GetSaveSystem.DyPopCap = 0;
                                GetSaveSystem.DyMail = 0;
				                StartCoroutine(LoadNewScene(2, GUILogics.Instance.GUIBlocker.GetComponent<GUIBlockerContainer>().LoadingText));    
							}else{
								GUILogics.Instance.LastButton.GetComponent<BoxCollider>().enabled = true;
		        				GUILogics.Instance.LastButton.GetComponent<UISprite>().color = Color.white;
								NGUITools.SetActive(GUILogics.Instance.GUIBlocker, false);
								PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
								Debug.Log ("Player has not yet update island");
							}
						}
					});
				}
				
			});
    }
    
    /// <summary>
    /// Builds a five-character id by picking random characters from the 62 letters and digits in
    /// IDSource; SendGiftMail uses it as the MailID. The ids are not checked against existing mail.
    /// </summary>
    private string GenerateID(){
		string _Id = string.Empty;
		
		string IDSource = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        char[] Converter = IDSource.ToCharArray();
		for ( int i = 0; i<(5); i++){

            _Id += Converter[NGUITools.RandomRange(0,Converter.Length - 1)];

		}
		return _Id;
    }
	/// <summary>
	/// Sends one gift mail to the player FBID. RewardContent maps GiftSprite to GiftAmount, and the
	/// mail carries a fresh id, unread and unopened flags, the sender's ids and name, and a fixed
	/// subject. On success every friend in GiftSelectedFriends has its gift button disabled and
	/// greyed and is recorded in TodayGift once. The send-all button is then disabled and the save
	/// system saves.
	/// </summary>
	public void SendGiftMail(string FBID , string GiftSprite , int GiftAmount)
    {
		GSData RewardBundle			 = new GSData();
		RewardBundle.BaseData.Add (GiftSprite, GiftAmount);

		GSRequestData PlayerMailSend		= new GSRequestData();
		PlayerMailSend.AddString ("MailID", GenerateID());
		PlayerMailSend.AddBoolean("MailRead", false);
		PlayerMailSend.AddBoolean("MailOpen", false);
		PlayerMailSend.AddString ("FacebookID", GetSaveSystem.FacebookID);
		PlayerMailSend.AddString ("TwitterID", GetSaveSystem.TwitterID);
		PlayerMailSend.AddString ("GoogleID", GetSaveSystem.GoogleID);
		PlayerMailSend.AddString ("From", GetSaveSystem.PlayerName);
		PlayerMailSend.AddString ("Subject", "This should help. Please return the favor!");
		PlayerMailSend.AddString ("Body", string.Empty);
		PlayerMailSend.AddObject ("RewardContent", RewardBundle);

		LogEventRequest_SEND_GIFT MailRequest			= new LogEventRequest_SEND_GIFT();
		MailRequest.Set_ID (FBID);
		MailRequest.Set_GIFT (PlayerMailSend);
		MailRequest.SetDurable (true);
		MailRequest.Send((response) =>{
			if(response.HasErrors)
			{
				appendLog("DatabaseController: SendGiftMail: Error: "+response.Errors.ToString());
			}
			else
			{
                
                 // One gift timer a day: later gifts of the same day keep its end.
                 if(GetSaveSystem.GiftTimer == string.Empty){
	                   // Example: a ServerTimeStamp of 10:00 stores an end of 10:00 the following
	                   // day and passes GiftFriendTimeOut with that moment to CreateTimeManager.
	                   GetSaveSystem.GiftTimer = GetSaveSystem.ServerTimeStamp.AddHours(24).ToString();
	                   GUILogics.Instance.CreateTimeManager(this.gameObject, "GiftFriendTimeOut", GetSaveSystem.ServerTimeStamp.AddHours(24));
	                }
				// Each selected friend is recorded by its object name, which GiftFriendTimeOut
				// later uses as the key to remove it from GiftSelectedFriends.
				foreach(KeyValuePair<string ,GameObject> Friend in FacebookConnection.Instance.GiftSelectedFriends){
					Friend.Value.GetComponent<FriendProfile>().GiftButton.GetComponent<BoxCollider>().enabled			= false;
					Friend.Value.GetComponent<FriendProfile>().GiftButton.GetComponent<UISprite>().color				= Color.grey;
					if(!Instance.GetSaveSystem.TodayGift.Contains(Friend.Value.name))
	                {
	                   Instance.GetSaveSystem.TodayGift.Add (Friend.Value.name);
	                }
				}			
				GuiLabels.Instance.SendAllGiftButton.GetComponent<BoxCollider>().enabled = false;
				GuiLabels.Instance.SendAllGiftButton.GetComponent<UISprite>().color = Color.grey;
				GetSaveSystem.SaveAll();
			}
		});
	}

	/// <summary>
	/// The gift timer's end: the friends gifted today can be gifted again.
	/// </summary>
	void GiftFriendTimeOut(){
		// Entries are removed before TodayGift is cleared, since the names come from it. Setting
		// GiftTimer to empty then lets the next successful SendGiftMail start a new 24-hour timer.
		foreach(string friend in GetSaveSystem.TodayGift){
			FacebookConnection.Instance.GiftSelectedFriends.Remove(friend);
		}
		GetSaveSystem.GiftTimer = string.Empty;
		GetSaveSystem.TodayGift.Clear();
		FacebookConnection.Instance.ResetRows();
		GetSaveSystem.SaveAll();
	}

	/// <summary>
	/// Deletes mail MailID on the server. Failure re-enables and whitens the entry's button;
	/// success pops the rewards, returns the entry to its pool and updates the mail count.
	/// </summary>
	public void DeleteMail(string MailID , Transform CallTran , Dictionary <string , object> RewardObject)
	{
		LogEventRequest_DELETE_MAIL DeleteRequest		= new LogEventRequest_DELETE_MAIL();
		DeleteRequest.Set_ID (MailID);
		DeleteRequest.SetDurable (true);
		DeleteRequest.Send((response) =>{
			if(response.HasErrors)
			{
				appendLog("DatabaseController: DeleteMail: Error:"+response.Errors.ToString());
                CallTran.GetComponent<BoxCollider>().enabled = true;
                CallTran.GetComponent<UISprite>().color = Color.white;
			}
			else
			{
				appendLog("DatabaseController: DeleteMail: Successfully Delete Mail: "+MailID);
				// Rewards pop one after another, 0.1 s apart, from the position of the last UI
				// hit, so three rewards start at 0, 0.1 and 0.2 s. Each value goes through
				// Convert.ToInt32 and so must be numeric.
				if(RewardObject.Count > 0){
					float popDelay = 0f;
					foreach(KeyValuePair <string, object> Reward in RewardObject){
							StartCoroutine(GUILogics.Instance.GivePopReward(Reward.Key , "+" ,Convert.ToInt32(Reward.Value) , UICamera.lastHit.collider.transform.localPosition, popDelay));
						popDelay += 0.1f;
						
					}
				}
		        // The entry is re-parented under MailSpawner before being despawned into the
		        // HudText pool, and the grid is then told to reposition around the gap.
		        CallTran.parent = GuiLabels.Instance.MailSpawner.transform;
		        PoolManager.Pools["HudText"].Despawn(CallTran);
				GetSaveSystem.DyMail --;
				GuiLabels.Instance.MailGO.GetComponentInChildren<UILabel>().text = GetSaveSystem.DyMail.ToString();
		        GUILogics.Instance.MailParent.GetComponent<UIGrid>().repositionNow = true;
				// The mail icon is hidden once DyMail reaches zero or below.
				if(GetSaveSystem.DyMail <= 0){
					NGUITools.SetActive(GuiLabels.Instance.MailGO, false);
				}
			}
		});
	}

	/// <summary>
	/// Activates the overlay two levels above SocialButtonExit while GET_MAIL runs and hides it
	/// again on either branch of the response. Each mail in MailList is a dictionary whose third
	/// value, in enumeration order, is taken as the mail content. Its fields become an entry
	/// through GUILogics.CreateMailEntry.
	/// </summary>
	public void GetPlayerMail()
    {
        NGUITools.SetActive(GuiLabels.Instance.SocialButtonExit.transform.parent.transform.parent.gameObject , true);
		GSData PlayerMail							= new GSData();
		LogEventRequest_GET_MAIL PlayerMailRequest		= new LogEventRequest_GET_MAIL();
		
		PlayerMailRequest.Send((response) =>{
			if(response.HasErrors)
			{
				appendLog("DatabaseController: GetPlayerMail: Error: "+response.Errors.ToString());
                NGUITools.SetActive(GuiLabels.Instance.SocialButtonExit.transform.parent.transform.parent.gameObject, false);
			}
			else
			{
                bool PlaySound = false;
				PlayerMail 								= response.ScriptData;
				object[]	Mails				= PlayerMail.GetObjectList("MailList").ToArray();
                foreach(object MailObject in Mails){
					Dictionary<string, object> MailEntry = (Dictionary<string, object>) MailObject;

					int ValueIndex = 0;
					foreach(object EntryValue in MailEntry.Values){
						ValueIndex ++;
						// Only the third value is read, and the content must contain every key
						// read below, because indexing a Dictionary with a missing key throws
						// KeyNotFoundException.
						if(ValueIndex == 3){
							Dictionary<string, object> MailContent = EntryValue as Dictionary<string, object>;
							#region GetKeyName
			                bool MailRead                       = System.Convert.ToBoolean(MailContent["MailRead"].ToString());
			                bool MailOpen						= System.Convert.ToBoolean(MailContent["MailOpen"].ToString());
			                string MailID						= MailContent["MailID"].ToString();
                            string FBID                         = MailContent["FacebookID"].ToString();
			                string TID							= MailContent["TwitterID"].ToString();
			                string GID							= MailContent["GoogleID"].ToString();
			                string From							= MailContent["From"].ToString();
			                string Subject						= MailContent["Subject"].ToString();
			                string Body							= MailContent["Body"].ToString();
			                Dictionary<string, object> Reward	= MailContent["RewardContent"] as Dictionary<string,object>;

							GUILogics.Instance.CreateMailEntry (MailID , FBID, From , Subject , Body, Reward);
                            // The notify sound plays at most once per response, however many mails
                            // arrive.
                            if (!PlaySound)
                            {
                                PlaySound = true;
                                PoolManager.Pools["ProjectileAudio"].Spawn("MailNotify", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
                            }
                            							#endregion
						}
						
					}
				}
				
                NGUITools.SetActive(GuiLabels.Instance.SocialButtonExit.transform.parent.transform.parent.gameObject, false);
			}
		});
	}
	
	public void PlayerDeleteMail(int MailID){
		
	}
	
	public void AddToVirtualGoods(){
	}
		
		/**
	Model Function (Database Agent)
	SaveRecipe(string Signature , string Data)
	
	This is used for sending Google Receipt.
	*/
	public void SaveRecipe(string Signature , string Data){ 
			// Sends the signed Google Play purchase data and its signature to GameSparks with
			// SetUniqueTransactionByPlayer(true). The callback only logs success or the error
			// JSON.
			GooglePlayBuyGoodsRequest Purchase   = new GooglePlayBuyGoodsRequest();
			Purchase.SetSignature(Signature);
			Purchase.SetSignedData(Data);
			Purchase.SetUniqueTransactionByPlayer(true);
		Purchase.Send((response) => 
		{
			if (response.HasErrors)
			{
				Debug.Log("Unable to submit Google recipe. Awarding Player any. Please check monthly recipe."+ response.Errors.JSON);
			}else{
				Debug.Log ("Successfully added google recipe to GS.");
			}
		});
	}
		
		
		
	/// <summary>
	/// Unsubscribes GSStatus first so the availability event stops calling into this object,
	/// disconnects only when a session is authenticated, and clears Instance.
	/// </summary>
	private void OnDestroy(){ // Called on end to clean the mess.
		
        GS.GameSparksAvailable -= GSStatus; // Unsubscribe from the event
		if(GS.Authenticated){
            GS.Disconnect();
        }
        // Reset instance and connections.

       	Instance = null;


        Destroy(this);
	}

	/// <summary>
	/// On quit, Instance is cleared and the component destroyed; unsubscribing and disconnecting
	/// are left to OnDestroy.
	/// </summary>
	private void OnApplicationQuit(){
		
        // Reset instance and connections.
       	Instance = null;
        Destroy(this);
	}
}
