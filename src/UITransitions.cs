/*
 * Handles UI mode changes and shop purchases that are wired to button callbacks. Entering or
 * leaving edit mode writes GUILogics' GameMode, shows or hides HeartArea, switches which on-screen
 * buttons WaveSet exposes, and saves on the way out. The inventory and shop windows toggle the
 * same GameMode; when a window closes, the mode falls back to battle or idle depending on whether
 * a wave has started. A shop tap first passes a ShopText to ShopInfo, which fills the product
 * labels and stores both the product ID and that panel. SubmitProduct then matches the stored ID,
 * checks and deducts diamonds in the save system, applies the upgrade, plays a pooled sound and
 * asks the stored panel to refresh.
 */
using UnityEngine;

using GameSparks.Api.Requests;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;

using GameSparks.Api;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;


public class UITransitions : MonoBehaviour {
	
	/// <summary>
	/// Static handle to the live component. Awake sets it, so the last instance to wake wins;
	/// OnDestroy and OnApplicationQuit clear it.
	/// </summary>
	public static UITransitions Instance;
	
	public GameObject MidMonster;

	//Tower Group Tower Slot
	public GameObject TowerSlot;
	public GameObject LevelUPUI;

	public GameObject EditModeButtonOn;
	public GameObject EditModeButtonOff;

	public GameObject HeartArea;
	
	public bool	inEditMode;	//To Check if Player is in EditMode
	public bool	setShopOpen;	//To Check if Shop is Open
	public bool setInvOpen;	//To Check if Inventory is Open
	
	/// <summary>
	/// Written by ShopInfo and read by SubmitProduct, so it always names the product most recently
	/// shown in the shop panel.
	/// </summary>
	[HideInInspector]
	public string ProductID;

	bool RightOpen;
	bool MidMonsterOpen;
	
	bool EditModeClick;

	/// <summary>
	/// The panel last passed to ShopInfo. On a successful in-game purchase, SubmitProduct calls its
	/// Check methods, so ShopInfo must have run before SubmitProduct.
	/// </summary>
	ShopText GetShopText;
	/// <summary>
	/// Read from the same GameObject in Awake. Edit mode, window toggling and mode fallback all
	/// depend on it for WaveStarted and for the on-screen button list.
	/// </summary>
	WaveSet GetWaveSet;
	
	[HideInInspector]
	GameObject _TempTurret;
	/// <summary>
	/// Plain get/set wrapper over the hidden backing field; nothing in this class reads or writes
	/// it.
	/// </summary>
	public GameObject TempTurret {
		get{return _TempTurret;}
		set{_TempTurret = value;}
	}
	
	/// <summary>
	/// Registers the singleton and caches the WaveSet before any button callback can run. A missing
	/// WaveSet on this GameObject leaves GetWaveSet null for every later call.
	/// </summary>
	void Awake(){
		Instance = this;
		GetWaveSet = GetComponent<WaveSet>();

	}

	
	#region ======EditMode=====
	
	/// <summary>
	/// Button entry point that only forwards to SetToEditMode, so both paths behave identically.
	/// </summary>
	public void OpenTowerGroup(){
		SetToEditMode();	
	}
	
	/// <summary>
	/// Button entry point that only forwards to SetToNonEditMode, which also triggers a full save.
	/// </summary>
	public void CloseTowerGroup(){
	
		SetToNonEditMode();
	
	}
	
	/// <summary>
	/// Puts the game into edit mode. It sets the local flag and GUILogics' GameMode, shows
	/// HeartArea, hides the general on-screen buttons and shows the "off" toggle in place of the
	/// "on" toggle.
	/// </summary>
	public void SetToEditMode(){
	
		Debug.Log("In EditMode True");
		inEditMode = true; //Change InEditMode
		GUILogics.Instance.GameMode = GUILogics._GameMode.InEditMode;
		HeartArea.SetActive(true);
	
		// Blanket disable of WaveSet's on-screen buttons. Element 8 is restored just below.
		GetWaveSet.DisableOnScreenButtons();
		
		NGUITools.SetActive(EditModeButtonOff, true);
		NGUITools.SetActive(EditModeButtonOn, false);

		// Runs after DisableOnScreenButtons, so element 8 of the list ends up enabled with a white
		// sprite whatever that call did to it. The list must hold at least nine entries.
		GetWaveSet.OnScreenButtons[8].enabled = true;
		GetWaveSet.OnScreenButtons[8].GetComponent<UISprite>().color = Color.white;
	}
	
	
	/// <summary>
	/// Leaves edit mode and mirrors SetToEditMode in reverse. It also deselects the last turret
	/// slot and saves all data.
	/// </summary>
	public void SetToNonEditMode(){
	
		Debug.Log("In EditMode False");
		inEditMode = false; //Change InEditMode
		// Returns to battle mode if WaveSet reports a wave in progress, otherwise to idle. For
		// example, with WaveStarted true the mode becomes InBattleMode.
		GUILogics.Instance.GameMode = GetWaveSet.WaveStarted ? GUILogics._GameMode.InBattleMode : GUILogics._GameMode.InIdleMode;
		HeartArea.SetActive(false);

		// GetLastInfo can be null when no slot was selected during edit mode, so the slot is only
		// deactivated when one exists.
		if(GUILogics.Instance.GetLastInfo != null){
			GUILogics.Instance.GetLastInfo.DeActivateTurretSlot();
		}

		// Restores the on-screen buttons that SetToEditMode disabled, then swaps the toggle pair
		// back.
		GetWaveSet.EnableOnScreenButtons();
		
		NGUITools.SetActive(EditModeButtonOn, true);
		NGUITools.SetActive(EditModeButtonOff, false);
		
		// Persists everything changed while editing as soon as edit mode closes.
		DatabaseController.Instance.GetSaveSystem.SaveAll();
		
	}
	
	#endregion
	#region =====PopWindows=====
	
	/// <summary>
	/// The inventory and shop buttons open and close their window. While the inventory is open a
	/// loadout tap sends the item back to the inventory; while the shop is open it shows its price.
	/// </summary>
	public void InventoryWindow(){
		// Same toggle as the shop button, just with the inventory mode value.
		ToggleWindow(GUILogics._GameMode.InInventoryMode);
	}
	
	public void ShopWindow(){
		ToggleWindow(GUILogics._GameMode.InShopMode);
	}
	
	/// <summary>
	/// Opens the given window unless the game is already in that window's mode, in which case it
	/// closes it. For example, from InShopMode a ShopWindow call closes the shop, while from
	/// InInventoryMode it switches straight to the shop.
	/// </summary>
	void ToggleWindow(GUILogics._GameMode window){
		// True when the current mode differs from the requested window, meaning this call should
		// open it.
		bool open = GUILogics.Instance.GameMode != window;
		// On close, the mode falls back to battle or idle depending on WaveStarted, the same rule
		// that SetToNonEditMode uses.
		GUILogics.Instance.GameMode = open ? window : GetWaveSet.WaveStarted ? GUILogics._GameMode.InBattleMode : GUILogics._GameMode.InIdleMode;
	}
	
	/// <summary>
	/// Copies the tapped item's sprite, title and description into the shared labels. It then
	/// stores the product ID and the panel itself for SubmitProduct.
	/// </summary>
	public void ShopInfo(ShopText SetShopText){
		
		GuiLabels.Instance.ProductSprite.spriteName = SetShopText.ItemArt.spriteName;
		GuiLabels.Instance.ProductName.text = SetShopText.TitleName;
		GuiLabels.Instance.ProductDescription.text = SetShopText.Description;
		ProductID = SetShopText.ProductID;
		
		GetShopText = SetShopText;
	}
	
	/// <summary>
	/// Buys whatever ProductID names. Each in-game case checks the diamond balance against a price,
	/// deducts it on success, writes the upgrade into the save system and refreshes the stored
	/// panel. On failure it plays an error sound and pops up the shortfall.
	/// </summary>
	public void SubmitProduct(){

		// Stays 0 for the currency cases and the default case, which never set a price.
		ObscuredInt Price = 0; 
		// IDs are matched literally, so an ID not listed here only logs a warning. The save at the
		// end still runs.
		switch(ProductID){
			//Buying Currency buttons
			case "DI50":
			case "DI100":
			case "DI200":
			case "DI500":
			case "DI1000":
			case "DI2000":
				// These IDs hand off to the payment component and change no balance here.
				DatabaseController.Instance.GetPayment.Purchase();
				break;
			
			#region 9.2 Inside Shop Item
			case "IS50":
				Price = 50;
				// Needs both enough diamonds and a current MaxWorker of 5 or less. Failing either
				// check takes the error branch, which still reports Price minus balance even when
				// diamonds were sufficient.
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price && DatabaseController.Instance.GetSaveSystem.MaxWorker <= 5){
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					// Sets a fixed cap rather than adding to it, and raises DyMaxWorker by one.
					// Each worker case follows this pattern with its own value.
					DatabaseController.Instance.GetSaveSystem.MaxWorker = 2;
					DatabaseController.Instance.GetSaveSystem.DyMaxWorker +=1;
					
					
					
					// Moves the buy button to a fixed position after a successful purchase. Every
					// successful in-game case does the same.
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					// Spawns the spend sound from the "ProjectileAudio" pool at the tapped
					// collider's local position. The later cases use the game camera's position
					// instead.
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", UICamera.lastHit.collider.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
				
					// Lets the stored panel update its worker display after the save data changed.
					GetShopText.CheckWorker();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					// Pops up the amount still missing, prefixed with a color tag. For example, a
					// price of 50 with 20 diamonds shows 30.
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			// Worked example: with 120 diamonds and MaxWorker 2, a purchase leaves 20 diamonds,
			// MaxWorker 3 and DyMaxWorker one higher. With 30 diamonds it pops up 70 instead.
			case "IS100":
				Price = 100;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price  && DatabaseController.Instance.GetSaveSystem.MaxWorker <= 5){
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					DatabaseController.Instance.GetSaveSystem.MaxWorker = 3;
					DatabaseController.Instance.GetSaveSystem.DyMaxWorker +=1;
					
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
				
					GetShopText.CheckWorker();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			case "IS150":
				Price = 150;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price  && DatabaseController.Instance.GetSaveSystem.MaxWorker <= 5){
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					DatabaseController.Instance.GetSaveSystem.MaxWorker = 4;
					DatabaseController.Instance.GetSaveSystem.DyMaxWorker +=1;
					
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
				
					GetShopText.CheckWorker();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			case "IS200":
				Price = 200;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price  && DatabaseController.Instance.GetSaveSystem.MaxWorker <= 5){
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					DatabaseController.Instance.GetSaveSystem.MaxWorker = 5;
					DatabaseController.Instance.GetSaveSystem.DyMaxWorker +=1;
					
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
				
					GetShopText.CheckWorker();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			// Same price check as IS200 plus 50, and it also sets MaxWorker to 5.
			case "IS250":
				Price = 250;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price && DatabaseController.Instance.GetSaveSystem.MaxWorker <= 5){
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					DatabaseController.Instance.GetSaveSystem.MaxWorker = 5;
					DatabaseController.Instance.GetSaveSystem.DyMaxWorker +=1;
					
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
					GetShopText.CheckWorker();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			// Hammer purchases skip the MaxWorker check and test only the diamond balance. This
			// one writes HammerLevel 1.
			case "ISSS":
				Price = 250;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.HammerLevel = 1;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();

					// Swaps the visible hammer icon from silver to gold. Only this hammer case
					// does the swap.
					NGUITools.SetActive(GuiLabels.Instance.SilverHammer, false);
					NGUITools.SetActive(GuiLabels.Instance.GoldHammer, true);
					
					GetShopText.CheckHammer();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			// Writes HammerLevel 2 and refreshes the panel, leaving the hammer icons as they are.
			case "ISGG":
				Price = 500;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.HammerLevel = 2;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();

					GetShopText.CheckHammer();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			// The craft upgrades follow one pattern: write a fixed CraftLevel (1 to 4 across the
			// four cases), then let every craft slot re-check its unlock state.
			case "CRONE":
				Price = 250;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.CraftLevel = 1;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
					// Runs after CraftLevel is written, so each slot's CheckingUnlock sees the new
					// level.
					foreach(CraftSlot Item in GuiLabels.Instance.CraftSlotList){
						Item.CheckingUnlock();
					}
					
					GetShopText.CheckCraft();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			case "CRTWO":
				Price = 500;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.CraftLevel = 2;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
					foreach(CraftSlot Item in GuiLabels.Instance.CraftSlotList){
						Item.CheckingUnlock();
					}
					
					GetShopText.CheckCraft();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			case "CRTHREE":
				Price = 750;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.CraftLevel = 3;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
					foreach(CraftSlot Item in GuiLabels.Instance.CraftSlotList){
						Item.CheckingUnlock();
					}
					
					GetShopText.CheckCraft();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			case "CRFOUR":
				Price = 900;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.CraftLevel = 4;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
					foreach(CraftSlot Item in GuiLabels.Instance.CraftSlotList){
						Item.CheckingUnlock();
					}
					
					GetShopText.CheckCraft();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			// The inventory upgrades write InventoryLevel as 2, 3 or 4 and then unlock the
			// matching pages.
			case "INVONE":
				Price = 500;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.InventoryLevel = 2;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
					// Shows the next-page button, since a newly bought level adds a page beyond
					// the current one.
					NGUITools.SetActive(Inventory.Instance.InvNextButton, true);
					// Passes the updated save system so the unlock uses the InventoryLevel written
					// just above.
					GamePlayLogic.Instance.UnlockInventoryPages(DatabaseController.Instance.GetSaveSystem);
					
					GetShopText.InventoryCheck();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			case "INVTWO":
				Price = 1000;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.InventoryLevel = 3;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
				
					NGUITools.SetActive(Inventory.Instance.InvNextButton, true);
					GamePlayLogic.Instance.UnlockInventoryPages(DatabaseController.Instance.GetSaveSystem);
					
					GetShopText.InventoryCheck();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			case "INVTHREE":
				Price = 1500;
				
				if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
					DatabaseController.Instance.GetSaveSystem.InventoryLevel = 4;
					DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
					GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
					PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
				
					NGUITools.SetActive(Inventory.Instance.InvNextButton, true);
					GamePlayLogic.Instance.UnlockInventoryPages(DatabaseController.Instance.GetSaveSystem);
					
					GetShopText.InventoryCheck();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
				}
			break;
			
			// The refill price is half the missing amount. A full refill sets the current value
			// back to its maximum.
			case "LIFEREFILL":
				// Declared here but in scope for the whole switch block, which is why ENRREFILL
				// assigns to it without declaring it.
				ObscuredInt remainLife = DatabaseController.Instance.GetSaveSystem.MaxHealth - DatabaseController.Instance.GetSaveSystem.DyMaxHealth;
				// Integer division: MaxHealth 10 with DyMaxHealth 3 gives 7 missing and a price of
				// 3. One missing point gives a price of 0.
				Price = remainLife/2;
				
				// Only a positive gap counts as refillable. Zero or less takes the "FULL" branch
				// without charging.
				if(DatabaseController.Instance.GetSaveSystem.MaxHealth - DatabaseController.Instance.GetSaveSystem.DyMaxHealth > 0){
					if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price  ){
						DatabaseController.Instance.GetSaveSystem.DyMaxHealth = DatabaseController.Instance.GetSaveSystem.MaxHealth;
						DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
						GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
						PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
						GetShopText.CheckLife();
					}else{
						PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
						GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));
					}
					// Saves right after the refill attempt, on both success and failure.
					// SubmitProduct then saves again at the end.
					DatabaseController.Instance.GetSaveSystem.SaveAll();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					// Uses the "Heart+" popup key with a "FULL" label instead of a shortfall
					// amount.
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Heart+", "[ff0000]FULL[-]", -1, UICamera.lastHit.collider.transform.localPosition, 0));//Life is Full
				}
			break;
			
			case "ENRREFILL":
			
				// Same half-price rule applied to energy. For example, MaxEnergy 20 with
				// DyMaxEnergy 15 leaves 5 missing and a price of 2.
				remainLife = DatabaseController.Instance.GetSaveSystem.MaxEnergy - DatabaseController.Instance.GetSaveSystem.DyMaxEnergy;
				Price = remainLife/2;
				
				if(DatabaseController.Instance.GetSaveSystem.MaxEnergy - DatabaseController.Instance.GetSaveSystem.DyMaxEnergy > 0){
					if(DatabaseController.Instance.GetSaveSystem.DiamondAmount >= Price){
						DatabaseController.Instance.GetSaveSystem.DyMaxEnergy = DatabaseController.Instance.GetSaveSystem.MaxEnergy;
						DatabaseController.Instance.GetSaveSystem.DiamondAmount -= Price;
						GuiLabels.Instance.BuyButton.transform.position = new Vector3(1500,0,0);
						PoolManager.Pools["ProjectileAudio"].Spawn("SpendDiamond", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					
						GetShopText.CheckEnergy();
					}else{
						PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
						GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]"+(Price - DatabaseController.Instance.GetSaveSystem.DiamondAmount).ToString(), -1, UICamera.lastHit.collider.transform.localPosition, 0));//Not Enough Diamond.
					}
					DatabaseController.Instance.GetSaveSystem.SaveAll();
				}else{
					PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Energy", "[ff0000]FULL[-]", -1, UICamera.lastHit.collider.transform.localPosition, 0));//Energy is Full
				}
			break;
			#endregion
		
			// Reached for an empty or unknown ProductID, for example when no item was shown first.
			default:
				Debug.LogWarning("Error in getting ProductID!");
			break;
			
		}
		
		// Runs after every case, including the currency hand-off and the default.
		DatabaseController.Instance.GetSaveSystem.SaveAll();
	}
	
	#endregion

	#region =====Inventory=====
	
	/// <summary>
	/// Moves forward one inventory page. It hides every page, advances the save system's page
	/// counter, sets the arrow buttons and shows the page at that index.
	/// </summary>
	public void NextInventory(){ //Declare all unnessary tabs
		// Pages are hidden by moving them far down on the local y axis rather than being
		// deactivated.
		foreach(GameObject Item in Inventory.Instance.InvenotrySlots){
			Item.transform.localPosition = new Vector2(0,-10000);
		}
		
		// Nothing here caps the counter, so the caller relies on the next button being hidden on
		// the last page.
		DatabaseController.Instance.GetSaveSystem.DyCurrentInventory +=1;

		// Reaching InventoryLevel marks the last page and hides the next button. For example, with
		// level 3, going from page 1 to 2 keeps both arrows, and going from 2 to 3 hides next.
		if(DatabaseController.Instance.GetSaveSystem.DyCurrentInventory == DatabaseController.Instance.GetSaveSystem.InventoryLevel)
		{
			NGUITools.SetActive(Inventory.Instance.InvNextButton, false);
			NGUITools.SetActive(Inventory.Instance.InvPreviousButton, true);
		}else{			
			NGUITools.SetActive(Inventory.Instance.InvNextButton, true);
			NGUITools.SetActive(Inventory.Instance.InvPreviousButton, true);
		}

		int CurrentPage = DatabaseController.Instance.GetSaveSystem.DyCurrentInventory;
		// The counter is used directly as the list index, so the list must hold an entry at that
		// index.
		Inventory.Instance.InvenotrySlots[CurrentPage].transform.localPosition = Vector2.zero;
	}
	
	/// <summary>
	/// Mirror of NextInventory: it steps the counter back and hides the previous button on page 1.
	/// </summary>
	public void PreviousInventory(){
		foreach(GameObject Item in Inventory.Instance.InvenotrySlots){
			Item.transform.localPosition = new Vector2(0,-10000);
		}
		
		// Not clamped here either, so the caller relies on the previous button being hidden on
		// page 1.
		DatabaseController.Instance.GetSaveSystem.DyCurrentInventory --;
		
		// Page 1 is treated as the first page. For example, stepping from 2 to 1 hides previous
		// and keeps next visible.
		if(DatabaseController.Instance.GetSaveSystem.DyCurrentInventory == 1){
			NGUITools.SetActive(Inventory.Instance.InvPreviousButton, false);
			NGUITools.SetActive(Inventory.Instance.InvNextButton, true);
		}else {
			NGUITools.SetActive(Inventory.Instance.InvPreviousButton, true);
			NGUITools.SetActive(Inventory.Instance.InvNextButton, true);
		}
		int CurrentPage = DatabaseController.Instance.GetSaveSystem.DyCurrentInventory;
		Inventory.Instance.InvenotrySlots[CurrentPage].transform.localPosition = Vector2.zero;
	}
	
	#endregion
	
	/// <summary>
	/// Clears the static handle so later lookups see null instead of a destroyed component.
	/// </summary>
	void OnDestroy(){
		Instance = null;
		Destroy(this);
	}
	
	/// <summary>
	/// Clears the handle on quit as well, matching OnDestroy.
	/// </summary>
	void OnApplicationQuit(){
		Instance = null;
		Destroy(this);
	}

}
