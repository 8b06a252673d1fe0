using UnityEngine;

/// <summary>
/// The game scene's labels, buttons and bars that other scripts fill in, set in the inspector.
/// </summary>
public class GuiLabels : MonoBehaviour {

	public static GuiLabels Instance;

	// Shop: the chosen product and the button that buys it
	public UISprite ProductSprite;
	public UILabel ProductName;
	public UILabel ProductDescription;
	public GameObject BuyButton;
	public GameObject SilverHammer;
	public GameObject GoldHammer;

	// Crafting stations in order, and the tab buttons' lock icons
	public CraftSlot[] CraftSlotList;
	public GameObject CraftOneLock;
	public GameObject CraftTwoLock;
	public GameObject CraftThreeLock;
	public GameObject CraftFourLock;

	// Battle: the mounted turret's panel, master shot ammo and charge bar, the life refill timer
	public GameObject TopLeftMount;
	public GameObject[] AmmoClip;
	public UIProgressBar ProgressBar;
	public StatsTimer LifeTimer;
	// Life and energy now, as a share of their maximum
	public UIProgressBar LifeBar;
	public UIProgressBar EnergyBar;

	// Social
	public GameObject SendAllGiftButton;
	public GameObject SendAllInviteButton;
	public UILabel GiftAmount;
	public UILabel DiamondEarn;
	public GameObject SocialButtonExit;
	public GameObject SocialAccountPopup;
	public UILabel AccountExistLevel;
	public UILabel AccountExistWave;
	public UITexture AccountTexture;
	public GameObject TopAchievementButton;
	public GameObject TopLeaderBoardButton;
	public UITexture ProfilePic;
	public UILabel PlayerName;

	// Mail: the mail button with its count label, and where opened rows go before despawning
	public GameObject MailGO;
	public GameObject MailSpawner;

	// Buttons that the tutorial greys out
	public Transform TutObjecGroup;

	void Awake(){
		Instance = this;
	}

	void Start(){
		// The name the player signed in with; a Google sign-in on the island sets it again.
		PlayerName.text = DatabaseController.Instance.GetSaveSystem.PlayerName;
	}

	void Update(){
		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		if(LifeBar != null && save.MaxHealth > 0){
			LifeBar.value = (float)save.DyMaxHealth / save.MaxHealth;
		}
		if(EnergyBar != null && save.MaxEnergy > 0){
			EnergyBar.value = (float)save.DyMaxEnergy / save.MaxEnergy;
		}
	}

	void OnDestroy(){
		if(Instance == this){
			Instance = null;
		}
	}
}
