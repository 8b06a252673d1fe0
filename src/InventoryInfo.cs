using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;

/// <summary>
/// Backs one inventory, loadout or craft slot: keeps its sprite, count and save-list entry in step,
/// and sells, moves or places what it holds.
/// </summary>
public class InventoryInfo : MonoBehaviour {

    #region Fields

    public _SlotType SlotType = _SlotType.Item;

    // This is to check if this slot is taken
    public bool isSlotTaken = false;
    // This is to check if the slot is alrteady unlock
    public bool isUnlock = false;
    // This is to check if the slot in edit mode is holding the instantiate object in cue to get placed
    public bool ActivateIcon = false;
    // So the item is not stackable when sstacking equipment
    public bool hasMultiples = false;
    // Type of inventory slot
    public InventoryInfo._InventoryType InventoryType;
    // What texture the sprite currently has
    public string SlotArt;
    // How many items of that type the slot has
    public ObscuredInt SlotAmount;
    // How much is the sell value of each product
    public ObscuredInt CostAmount;
    // How much the items will cost on the pop cap
    public ObscuredInt PopAmount;

    public UISprite SlotSprite;
    public UILabel SlotAmountLabel;

    // SHOP ITEMS
    public GameObject ShopUI;
    // Holds the amount of inventory items that this slot is holding
    public GameObject InventoryGroup;

    // What does it look like when stored in save system
    public string InventoryString;
    // What is the ID of the inventory slot... eg 1;
    public int InventoryID;

    private BoxCollider Collider;

    #endregion

    #region Default Methods

    /// <summary>
    /// The collider is cached here because SetEmpty, called from Start, turns it off to stop clicks
    /// on empty slots.
    /// </summary>
    void Awake() {

        this.Collider = gameObject.GetComponent<BoxCollider>();
    }

    void Start() {

        // Every slot starts empty, which also strips its InventoryString from the save lists, so
        // filled slots must be set up after Start.
        SetEmpty();
    }

    #endregion

    #region Custom Methods
    /// <summary>
    /// Everytime a slot gets a new item this method sets the image of that item in the slot...
    /// </summary>
    public void SetIcon() {
        // Both branches below enable the collider and the group; hasMultiples only adds the count
        // label, hidden when the amount is below 1.
        if (isSlotTaken == true) {
            SlotSprite.spriteName = SlotArt;
            SlotSprite.enabled = true;

            if (hasMultiples == true) {
                this.Collider.enabled = true;
                NGUITools.SetActive(InventoryGroup, true);
                if (SlotAmount >= 1)
                    SlotAmountLabel.text = SlotAmount.ToString();
                else if (SlotAmountLabel != null)
                    SlotAmountLabel.text = "";
            }
            else {
                this.Collider.enabled = true;
                NGUITools.SetActive(InventoryGroup, true);
            }

            // HANDLES THE PRICE CYCLE
            if (SlotType == _SlotType.ShopItem)
                NGUITools.SetActive(ShopUI, true);
            else
                NGUITools.SetActive(ShopUI, false);
        }
        else
            SetEmpty();
    }

    /// <summary>
    /// This method re sets the slot to empty and basically reverts it back to it's starting state
    /// </summary>
    public void SetEmpty() {
        // Without a DatabaseController the slot is left as it is, sprite and collider included.
        if (DatabaseController.Instance != null) {
            // Only the save list matching this slot's InventoryType is cleaned; a pending craft
            // entry is removed whatever the type.
            if (InventoryType == _InventoryType.Equiptment && DatabaseController.Instance.GetSaveSystem.EquiptList.Contains(InventoryString))
                DatabaseController.Instance.GetSaveSystem.EquiptList.Remove(InventoryString);
            else if (InventoryType == _InventoryType.Inventory && DatabaseController.Instance.GetSaveSystem.InventoryItem.Contains(InventoryString))
                DatabaseController.Instance.GetSaveSystem.InventoryItem.Remove(InventoryString);

            if (DatabaseController.Instance != null && DatabaseController.Instance.GetSaveSystem.PendingCraftList.Contains(InventoryString))
                DatabaseController.Instance.GetSaveSystem.PendingCraftList.Remove(InventoryString);

            if (ShopUI != null)
                NGUITools.SetActive(ShopUI, false);

            if (SlotAmountLabel != null)
                SlotAmountLabel.text = string.Empty;

            // Fields are reset after the save entries are removed, because the removal looks them
            // up by the old InventoryString.
            isSlotTaken = false;
            ActivateIcon = false;
            SlotAmount = 0;
            SlotArt = string.Empty;
            hasMultiples = false;

            SlotSprite.enabled = false;
            SlotSprite.spriteName = string.Empty;
            this.Collider.enabled = false;

            InventoryString = string.Empty;

            if (GUILogics.Instance.ActiveButton != null)
                GUILogics.Instance.ActiveButton.spriteName = "Block_Orange";
        }
    }

    /// <summary>
    /// What to do when an inventory slot sells an item
    /// </summary>
    public void DecreaseAmount() {
        // Called once per unit sold; materials and walls lose one from the stack, while shop items
        // and turrets empty the slot at once.
        switch (SlotType) {
            case _SlotType.Material:
                SlotAmount--;
                if (SlotAmount <= 0)
                    SetEmpty();
                else {
                    switch (InventoryType) {
                        case _InventoryType.Inventory:
                            // Saved form is "art|amount|Material", e.g. "Iron|4|Material" after
                            // selling one from a stack of 5.
                            InventoryString = SlotArt + "|" + SlotAmount + "|Material";

                            // Finds the entry by its art-name prefix, so the first entry whose
                            // text starts with SlotArt is overwritten.
                            int FindIndex = DatabaseController.Instance.GetSaveSystem.InventoryItem.FindIndex( s => s.StartsWith(SlotArt));
                            DatabaseController.Instance.GetSaveSystem.InventoryItem[FindIndex] = InventoryString;
                            break;
                        case _InventoryType.Equiptment:
                            InventoryString = SlotArt + "|" + SlotAmount + "|Material";

                            int findIndex = DatabaseController.Instance.GetSaveSystem.EquiptList.FindIndex(s => s.StartsWith(SlotArt));
                            DatabaseController.Instance.GetSaveSystem.EquiptList[findIndex] = InventoryString;
                            break;
                        default:
                            break;
                    }

                    SlotAmountLabel.text = SlotAmount.ToString();
                }
                break;
            case _SlotType.ShopItem:
                // SetEmpty takes an equipment slot's shop item off the equip list; any other slot's
                // is taken off here by its full string before SetEmpty wipes InventoryString.
                if (InventoryType != _InventoryType.Equiptment)
                    DatabaseController.Instance.GetSaveSystem.EquiptList.Remove(InventoryString);
                SetEmpty();
                break;
            case _SlotType.Turret:
                SetEmpty();
                break;
            case _SlotType.Wall:
                SlotAmount--;
                if (SlotAmount <= 0)
                    SetEmpty();
                else {
                    // Wall stacks are looked up by art and "|" in the save list of the slot's
                    // InventoryType.
                    InventoryString = SlotArt + "|" + SlotAmount + "|Wall";

                    List<string> WallList = InventoryType == _InventoryType.Inventory ? DatabaseController.Instance.GetSaveSystem.InventoryItem : DatabaseController.Instance.GetSaveSystem.EquiptList;
                    int findIndex = WallList.FindIndex(s => s.StartsWith(SlotArt + "|"));
                    WallList[findIndex] = InventoryString;

                    SlotAmountLabel.text = SlotAmount.ToString();
                }
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// What happens when a player chooses to sell an inventory item
    /// </summary>
    public void SellObject() {
        SaveSystem Save = DatabaseController.Instance.GetSaveSystem;
        // Pays half the cost with integer division, e.g. cost 333 gives 166 gold.
        Save.GoldAmount += CostAmount / 2;

        // Only turrets hand back the pop cap they took.
        if (SlotType == _SlotType.Turret)
            Save.DyPopCap -= PopAmount;

        PoolManager.Pools["ProjectileAudio"].Spawn("Cash", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();

        // Gold and sound come first; DecreaseAmount may empty the slot and clear
        // CostAmount-related state afterwards.
        DecreaseAmount();
        Save.SaveAll();
    }

    /// <summary>
    /// Method to set the type of object when placed on it's grid component
    /// </summary>
    public void SetType() {
        // Chooses by slot location then item kind: inventory materials go to crafting, turrets and
        // walls to the loadout, loadout items back or into placing, craft-slot turrets and
        // platforms back to inventory.
        switch (InventoryType) {
            case _InventoryType.Inventory:
                switch (SlotType) {
                    case _SlotType.Material:
                        SendToCraft();
                        break;
                    case _SlotType.Turret:
                        SendToEquip();
                        break;
                    case _SlotType.Wall:
                        SendToEquip();
                        break;
                    default:
                        break;
                }
                break;
            case _InventoryType.Equiptment:
                switch (SlotType) {
                    case _SlotType.Turret:
                        switch (GUILogics.Instance.GameMode) {
                            case GUILogics._GameMode.InInventoryMode: // If in the inventory screen
                                this.SendToInventory();
                                break;
                            case GUILogics._GameMode.InEditMode: // If in edit mode the method to rotate the turret and activate it
                                this.ActivateTurretSlot();
                                break;
                            case GUILogics._GameMode.InShopMode: // If in shop mode, this will activate the information screen to display the turret info
                                char Split = '|';
                                // Turret strings carry the star level in the fourth field, e.g.
                                // "TurretGun|1|Turret|2" has star level 2.
                                string[] ParseInventory = InventoryString.Split(Split);

                                ObscuredInt StarLevel = Convert.ToInt16(ParseInventory[3]);
                                ObscuredInt setValue = 0;

                                // Star level 0 still shows the base price, so the multiplier is at
                                // least 1; e.g. TurretFlame at 3 stars shows 999.
                                if (StarLevel == 0)
                                    setValue = 1;
                                else
                                    setValue = StarLevel;

                                ObscuredInt ReturnValue = ReturnSellAmount(SlotArt) * setValue;

                                // Star icons are turned on but never off here, so the sell screen
                                // needs resetting before a lower-level turret is shown.
                                for (int i = 0; i < StarLevel; i++) {
                                    NGUITools.SetActive(GUILogics.Instance.SellUI.StarLevel[i], true);
                                }
                                GUILogics.Instance.SellUI.IconSprite.spriteName = SlotArt;
                                GUILogics.Instance.SellUI.TurretName.text = SlotArt;
                                GUILogics.Instance.SellUI.KillLabel.text = ReturnValue.ToString();
                                GUILogics.Instance.SellUI.transform.localPosition = Vector3.zero;
                                NGUITools.SetActive(GUILogics.Instance.SellUI.gameObject, true);
                                SetSellButton(ReturnValue);


                                break;
                            default:
                                break;
                        }
                        break;
                    case _SlotType.Platform:
                        this.SendToInventory();
                        break;
                    case _SlotType.Wall:
                        switch (GUILogics.Instance.GameMode) {
                            case GUILogics._GameMode.InInventoryMode: // If in the inventory screen
                                this.SendToInventory();
                                break;
                            case GUILogics._GameMode.InEditMode: // If in edit mode the method to rotate the turret and activate it
                                this.ActivateTurretSlot();
                                break;
                            default:
                                break;
                        }
                        break;
                    case _SlotType.ShopItem:
                        switch (GUILogics.Instance.GameMode) {
                            case GUILogics._GameMode.InInventoryMode: // If in the inventory screen
                                Debug.Log("Can't place shop item in inventory. Please enter place mode and place shop item on map");
                                break;
                            case GUILogics._GameMode.InEditMode: // If in edit mode the method to rotate the turret and activate it
                                this.ActivateTurretSlot();
                                break;
                            case GUILogics._GameMode.InIdleMode:
                                Debug.Log("Please enter place mode and place shop item on map");
                                break;
                            case GUILogics._GameMode.InShopMode: // If in shop mode, this will activate the information screen to display the turret info
                                char Split = '|';
                                string[] ParseInventory = InventoryString.Split(Split);

                                // Shop items have no star level, so their price is always the base
                                // amount.
                                ObscuredInt setValue = 1;

                                ObscuredInt ReturnValue = ReturnSellAmount(SlotArt) * setValue;

                                GUILogics.Instance.SellUI.IconSprite.spriteName = SlotArt;
                                GUILogics.Instance.SellUI.TurretName.text = SlotArt;
                                GUILogics.Instance.SellUI.KillLabel.text = ReturnValue.ToString();
                                GUILogics.Instance.SellUI.transform.localPosition = Vector3.zero;
                                NGUITools.SetActive(GUILogics.Instance.SellUI.gameObject, true);
                                SetSellButton(ReturnValue);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
                break;
            case _InventoryType.CraftSlot:
                switch (SlotType) {
                    case _SlotType.Material:
                        break;
                    case _SlotType.Turret:
                        this.SendToInventory();
                        break;
                    case _SlotType.Platform:
                        this.SendToInventory();
                        break;
                }
                break;
            default:
                break;
        }
        // Runs after every branch, including those that only log or do nothing.
        GUILogics.Instance.PlaceObject(this);
    }

    /// <summary>
    /// The sell panel's sell button sells this slot for the shown price, then closes the panel:
    /// SellObject pays half the cost, so the cost is twice the price.
    /// </summary>
    void SetSellButton(int price) {
        CostAmount = price * 2;
        TurretPopup sellUI = GUILogics.Instance.SellUI;
        sellUI.UpgradeButton.onClick = new List<EventDelegate> { new EventDelegate(SellObject), new EventDelegate(() => NGUITools.SetActive(sellUI.gameObject, false)) };
    }

    /// <summary>
    /// Base sell price by turret art name; unknown names are worth 0.
    /// </summary>
    private int ReturnSellAmount(string TurretName) {
        switch (TurretName) {
            case "TurretGun":
                return 166;
            case "TurretFlame":
                return 333;
            case "TurretMissile":
                return 1000;
            case "TurretSniper":
                return 3333;
            case "TurretSonic":
                return 16666;
            case "TurretTesla":
                return 11666;
            default:
                return 0;
        }
    }

    /// <summary>
    /// This method activates the ability for players da drop the selected turret anywhere on the grid
    /// </summary>
    public void ActivateTurretSlot() {
        if (ActivateIcon == false) {
            SetActiveTurretSlot();
        }
        else if (ActivateIcon == true) {
            DeActivateTurretSlot();
        }
    }

    /// <summary>
    /// This manager activates selecting actions
    /// </summary>
    public void SetActiveTurretSlot() {
        ActivateIcon = true;
    }

    /// <summary>
    /// This manager deactivates actions
    /// </summary>
    public void DeActivateTurretSlot() {
        ActivateIcon = false;
        GUILogics.Instance.ActiveButton.spriteName = "Block_Orange";
        GUILogics.Instance.GetLastInfo = null;
    }

    #region Controller Methods

    /// <summary>
    /// If slot selected return to inventory
    /// </summary>
    public void ReturnToInventory() {
        // Craft slots return one unit at a time, then show the question-mark placeholder with
        // clicks off.
        if (InventoryType == _InventoryType.CraftSlot) {
            SlotAmount = 1;
        }

        this.SendToInventory();

        if (InventoryType == _InventoryType.CraftSlot) {
            isSlotTaken = false;
            SlotSprite.spriteName = "Question_Mark";
            Collider.enabled = false;
        }
    }
    /// <summary>
    /// Send any item that has this method to the equipt list in save system...
    /// </summary>
    public void SendToEquip() {
        Inventory.Instance.SendToEquip(SlotArt, SlotAmount, SlotType, this, true);
    }
    /// <summary>
    /// This returns back any object that has this method to the inventory...
    /// </summary>
    public void SendToInventory() {
        Inventory.Instance.SendToInventory(SlotArt, SlotAmount, SlotType, this);
    }
    /// <summary>
    /// What to do if we want to craft
    /// </summary>
    public void SendToCraft() {
        Inventory.Instance.SendToCraft(this);
    }

    #endregion

    #endregion

    #region Enums

    public enum _InventoryType {
        Inventory,
        Equiptment,
        CraftSlot,
    }

    public enum _SlotType {
        Wall,
        Platform,
        Turret,
        Item,
        Material,
        ShopItem,
    }

    #endregion
}
