/*
 * Moves items between craft slots, equipped tower slots and inventory material slots, and keeps
 * two saved string lists matching what those slots show. SendToEquip writes EquiptList and
 * SendToInventory writes InventoryItem. Each scans its slot array in order, fills the chosen
 * InventoryInfo, refreshes its icon, then adds or overwrites the matching save record and saves.
 * Stacking records read "art|amount|type". A source slot passed in is emptied once its contents
 * land. Other scripts reach this component through Instance, which Awake sets and teardown clears,
 * so calls must come after Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;
using DG.Tweening;

public class Inventory : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy and OnApplicationQuit, so callers see null before the
    /// first Awake and after teardown.
    /// </summary>
    public static Inventory Instance;
    /// <summary>
    /// Equipped slots, searched by SendToEquip; their records live in the save's EquiptList.
    /// </summary>
    public InventoryInfo[] TowerSlots;
    /// <summary>
    /// Inventory slots, searched by SendToInventory; only slots with isUnlock set are used, and
    /// their records live in the save's InventoryItem.
    /// </summary>
    public InventoryInfo[] MaterialSlots;
    public GameObject[] FireStats, EarthStats, WaterStats, WindStats, LightStats;
    public GameObject[] HammerGUI, PremHammerGUI;
    public GameObject[] InvenotrySlots;
    public GameObject PremWorker, PremCraft, PremInventory, PremLife, PremEnergy;
    public GameObject InvPreviousButton, InvNextButton;
    public UISprite[] CraftSprite;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Places the source into the first craft slot that is unlocked, not full and not crafting,
    /// then stops. If no slot qualifies, nothing happens and the source is left as it was.
    /// </summary>
    public void SendToCraft(InventoryInfo SendBackToInfo)
    {
        foreach(CraftSlot _Slot in GuiLabels.Instance.CraftSlotList)
        {
            if (_Slot.isUnlock)
            {
                if (_Slot.isFull)
                    continue;
                if (_Slot.isCrafting)
                    continue;
                // Before placing, an OnClick message goes to the parent of the lock object
                // matching slots 0 to 3. A slot past index 3 is filled without that message. These
                // comparisons read entries 0 to 3, so the list needs at least four entries once a
                // slot qualifies.
                if (_Slot == GuiLabels.Instance.CraftSlotList[0])
                    GuiLabels.Instance.CraftOneLock.transform.parent.SendMessage("OnClick");
                if (_Slot == GuiLabels.Instance.CraftSlotList[1])
                    GuiLabels.Instance.CraftTwoLock.transform.parent.SendMessage("OnClick");
                if (_Slot == GuiLabels.Instance.CraftSlotList[2])
                    GuiLabels.Instance.CraftThreeLock.transform.parent.SendMessage("OnClick");
                if (_Slot == GuiLabels.Instance.CraftSlotList[3])
                    GuiLabels.Instance.CraftFourLock.transform.parent.SendMessage("OnClick");

                _Slot.PlaceToSlot(SendBackToInfo);
                break;
            }
        }
    }

    /// <summary>
    /// Returns true when the item was stacked or placed. Save only matters when stacking a wall;
    /// every other path that places an item calls SaveAll regardless.
    /// </summary>
    public bool SendToEquip(string SlotArt, int SlotAmount, InventoryInfo._SlotType SlotType, InventoryInfo SendBackToInfo, bool Save)
    {
        InventoryInfo _Info = null;

        switch (SlotType)
        {
            case InventoryInfo._SlotType.Wall:
                {
                    // Walls stack. If a saved entry starts with this art and its "|", the matching
                    // tower slot's amount grows instead of taking a new slot. Art "Wall" does not
                    // match a saved "Wall2|...".
                    if (DatabaseController.Instance.GetSaveSystem.EquiptList.Exists(s => s.StartsWith(SlotArt + "|")))
                    {
                        // A saved record exists but no tower slot shows this art: the loop ends,
                        // the method returns false, and neither the slots nor the save change.
                        foreach (InventoryInfo _InfoA in TowerSlots)
                        {
                            if(_InfoA.SlotArt == SlotArt)
                            {
                                // The first matching record is used, and its second field is the
                                // stacked amount. Example: record "Wall|5|Wall" plus SlotAmount 3
                                // gives NewValue 8 and the record "Wall|8|Wall". A non-numeric
                                // second field makes Convert.ToInt32 throw.
                                int FoundAt = DatabaseController.Instance.GetSaveSystem.EquiptList.FindIndex(x => x.StartsWith(SlotArt + "|"));
                                char delimiter = '|';

                                string _String = DatabaseController.Instance.GetSaveSystem.EquiptList[FoundAt];
                                string[] substrings = _String.Split(delimiter);

                                int value = System.Convert.ToInt32(substrings[1]);
                                int NewValue = value + SlotAmount;

                                _Info = _InfoA;
                                _Info.isSlotTaken = true;
                                _Info.hasMultiples = true;
                                _Info.SlotType = SlotType;
                                _Info.SlotAmount = NewValue;
                                _Info.SlotArt = SlotArt;
                                _Info.SlotSprite.spriteName = SlotArt;
                                _Info.InventoryString = SlotArt + "|" + NewValue + "|" + AddSlotType(SlotType);

                                if (SendBackToInfo != null)
                                {
                                    SendBackToInfo.SetEmpty();
                                }

                                _Info.SetIcon();
                                // Overwriting at FoundAt, rather than adding, keeps one record per
                                // wall art in EquiptList.
                                DatabaseController.Instance.GetSaveSystem.EquiptList[FoundAt] = _Info.InventoryString;

                                if(Save)
                                    DatabaseController.Instance.GetSaveSystem.SaveAll();

                                return true;
                            }
                        }
                        return false;
                    }
                    else
                    {
                        // Takes the first slot not yet taken and returns after filling it.
                        foreach (InventoryInfo _InfoA in TowerSlots)
                        {
                            if (_InfoA.isSlotTaken)
                                continue;

                            _Info = _InfoA;
                            _Info.isSlotTaken = true;
                            _Info.hasMultiples = true;
                            _Info.SlotType = SlotType;
                            _Info.SlotAmount = SlotAmount;
                            _Info.SlotArt = SlotArt;
                            _Info.SlotSprite.spriteName = SlotArt;

                            if (SendBackToInfo != null)
                            {
                                // A moved wall keeps the source's hasMultiples and its record
                                // string exactly as stored, so the saved amount is the source's
                                // and not rebuilt from SlotAmount.
                                _Info.hasMultiples = SendBackToInfo.hasMultiples;
                                _Info.InventoryString = SendBackToInfo.InventoryString;
                                SendBackToInfo.SetEmpty();
                            }
                            else
                            {
                                _Info.InventoryString = SlotArt + "|" + SlotAmount + "|" + AddSlotType(SlotType);
                            }

                            _Info.SetIcon();
                            DatabaseController.Instance.GetSaveSystem.EquiptList.Add(_Info.InventoryString);
                            DatabaseController.Instance.GetSaveSystem.SaveAll();

                            return true;
                        }

                        // Reached only when every tower slot was taken. The error sound is spawned
                        // from the "ProjectileAudio" pool, and the "Full!" popup is placed at the
                        // collider of UICamera.lastHit, which therefore must hold a hit.
                        if (_Info == null)
                        {
                            PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
                            StartCoroutine(GUILogics.Instance.GivePopReward("Inventory", "[ff0000]Full![-]", -1, UICamera.lastHit.collider.transform.localPosition, 0f));
                            Debug.Log("Full Inventory");
                            return false;
                        }

                        return false;
                    }
                }
            case InventoryInfo._SlotType.Turret:
                {
                    // With PopMax at 0, this branch runs whenever the saved Level is zero or more.
                    // The else branch passes PopMax minus Level to the popup; for example, Level
                    // -2 gives 2.
                    int PopMax = 0;

                    if (PopMax <= DatabaseController.Instance.GetSaveSystem.Level)
                    {
                        foreach (InventoryInfo _InfoA in TowerSlots)
                        {
                            if (_InfoA.isSlotTaken)
                                continue;

                            _Info = _InfoA;
                            _Info.hasMultiples = false;
                            _Info.isSlotTaken = true;
                            _Info.SlotType = SlotType;
                            _Info.SlotAmount = SlotAmount;
                            _Info.SlotArt = SlotArt;
                            _Info.SlotSprite.spriteName = SlotArt;

                            // Turrets never stack. Without a source slot a new turret gets a record
                            // as SaveSystem.SaveTurrets lays it out: the next turret index, level 0,
                            // no kills.
                            if (SendBackToInfo != null)
                            {
                                // A moved turret keeps its InventoryID and stored record, so its
                                // index and progress carry over unchanged.
                                _Info.InventoryID = SendBackToInfo.InventoryID;
                                _Info.InventoryString = SendBackToInfo.InventoryString;
                                SendBackToInfo.SetEmpty();
                            }
                            else
                            {
                                // Example: RealTurretIndex 7 and art "A" give
                                // "7|A|Turret|0|0|0|0|0".
                                _Info.InventoryString = DatabaseController.Instance.GetSaveSystem.RealTurretIndex + "|" + SlotArt + "|" + AddSlotType(SlotType) + "|0|0|0|0|0";
                                // Raised only after the record is built, so each new turret gets
                                // the index that was current and the next one gets a higher
                                // number.
                                DatabaseController.Instance.GetSaveSystem.RealTurretIndex += 1;
                            }

                            _Info.SetIcon();
                            DatabaseController.Instance.GetSaveSystem.EquiptList.Add(_Info.InventoryString);
                            DatabaseController.Instance.GetSaveSystem.SaveAll();

                            return true;
                        }

                        if(_Info == null)
                        {
                            PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
                            StartCoroutine(GUILogics.Instance.GivePopReward("Inventory", "[ff0000]Full![-]", -1, UICamera.lastHit.collider.transform.localPosition, 0f));
                            Debug.Log("Full Inventory");
                            return false;
                        }

                        return false;
                    }
                    else
                    {
                        PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
                        DatabaseController.Instance.appendLog("GUILogics:BuyTurret:(Turret population max!)");
                        StartCoroutine(GUILogics.Instance.GivePopReward("Turrent", "[ff0000]", PopMax - DatabaseController.Instance.GetSaveSystem.Level, UICamera.lastHit.collider.transform.localPosition, 0f));
                        return false;
                    }
                }
        }
        // Slot types other than Wall and Turret are not equipped: false is returned and nothing
        // changes.
        return false;
    }

    /// <summary>
    /// Returns nothing. A full inventory is reported only through the error sound and popup, and
    /// the source slot is then not emptied.
    /// </summary>
    public void SendToInventory(string SlotArt, int SlotAmount, InventoryInfo._SlotType SlotType, InventoryInfo SendBackToInfo)
    {
        InventoryInfo _Info = null;

        // Walls stack in the inventory the way materials do.
        if (SlotType == InventoryInfo._SlotType.Material || SlotType == InventoryInfo._SlotType.Wall)
        {
            // Stacking applies only if a record starting with "art|" already exists. If no
            // unlocked, taken slot shows that art, nothing changes, no popup appears, and the
            // source is not emptied.
            if (DatabaseController.Instance.GetSaveSystem.InventoryItem.Exists(s => s.StartsWith(SlotArt + "|")))
            {
                // The loop has no break, so every unlocked, taken slot showing this art is given
                // the same new total and writes it over the same record.
                foreach (InventoryInfo _InfoA in MaterialSlots)
                {
                    if (!_InfoA.isUnlock)
                        continue;
                    if (!_InfoA.isSlotTaken)
                        continue;
                    if (_InfoA.SlotArt == SlotArt)
                    {
                        _Info = _InfoA;
                        char delimiter = '|';
                        int FoundAt = DatabaseController.Instance.GetSaveSystem.InventoryItem.FindIndex(x => x.StartsWith(SlotArt + "|"));
                        string _String = DatabaseController.Instance.GetSaveSystem.InventoryItem[FoundAt];
                        string[] substrings = _String.Split(delimiter);
                        int value = System.Convert.ToInt32(substrings[1]);
                        int NewValue = value + SlotAmount;

                        _Info.SlotAmount = NewValue;
                        // The type field is rebuilt from the SlotType argument, not taken from the
                        // old record.
                        _Info.InventoryString = SlotArt + "|" + NewValue + "|" + AddSlotType(SlotType);

                        if (SendBackToInfo != null)
                            SendBackToInfo.SetEmpty();

                        _Info.SetIcon();
                        DatabaseController.Instance.GetSaveSystem.InventoryItem[FoundAt] = _Info.InventoryString;
                        DatabaseController.Instance.GetSaveSystem.SaveAll();
                    }
                }
            }
            else
            {
                // First unlocked, free slot wins; the break stops after one placement.
                foreach (InventoryInfo _InfoA in MaterialSlots)
                {
                    if (!_InfoA.isUnlock)
                        continue;
                    if (_InfoA.isSlotTaken)
                        continue;

                    _Info = _InfoA;
                    _Info.isSlotTaken = true;
                    _Info.hasMultiples = true;
                    _Info.SlotType = SlotType;
                    _Info.SlotAmount = SlotAmount;
                    _Info.SlotArt = SlotArt;
                    _Info.SlotSprite.spriteName = SlotArt;

                    // Both branches build the record from the arguments, so a source slot's own
                    // string is not carried over; the source is only emptied.
                    if (SendBackToInfo != null)
                    {
                        _Info.InventoryString = SlotArt + "|" + SlotAmount + "|" + AddSlotType(SlotType);
                        SendBackToInfo.SetEmpty();
                    }
                    else
                    {
                        _Info.InventoryString = SlotArt + "|" + SlotAmount + "|" + AddSlotType(SlotType);
                    }

                    _Info.SetIcon();
                    DatabaseController.Instance.GetSaveSystem.InventoryItem.Add(_Info.InventoryString);
                    DatabaseController.Instance.GetSaveSystem.SaveAll();
                    break;
                }
                // _Info is still null only if no unlocked slot was free.
                if (_Info == null)
                {
                    PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
                    StartCoroutine(GUILogics.Instance.GivePopReward("Inventory", "[ff0000]Full![-]", -1, UICamera.lastHit.collider.transform.localPosition, 0f));
                    Debug.Log("Full Inventory");
                }
            }
        }
        else
        {
            // Non-material types take the first slot that is free and unlocked.
            foreach (InventoryInfo _InfoA in MaterialSlots)
            {
                if (!_InfoA.isSlotTaken && _InfoA.isUnlock)
                {
                    _Info = _InfoA;
                    _Info.hasMultiples = false;
                    _Info.isSlotTaken = true;
                    _Info.SlotType = SlotType;
                    _Info.SlotAmount = SlotAmount;
                    _Info.SlotArt = SlotArt;
                    _Info.SlotSprite.spriteName = SlotArt;

                    if (SendBackToInfo != null)
                    {
                        // A moved item keeps its InventoryID and stored record. Without a source
                        // slot, InventoryString is not assigned here, and whatever the slot
                        // already holds is what gets added to InventoryItem.
                        _Info.InventoryID = SendBackToInfo.InventoryID;
                        _Info.InventoryString = SendBackToInfo.InventoryString;
                        SendBackToInfo.SetEmpty();
                    }

                    _Info.SetIcon();
                    // Moving a non-material item into the inventory lowers DyPopCap by the amount
                    // PopCheck gives for this art.
                    DatabaseController.Instance.GetSaveSystem.DyPopCap = DatabaseController.Instance.GetSaveSystem.DyPopCap - DatabaseController.Instance.GetSaveSystem.PopCheck(SlotArt);
                    DatabaseController.Instance.GetSaveSystem.InventoryItem.Add(_Info.InventoryString);
                    DatabaseController.Instance.GetSaveSystem.SaveAll();
                    break;
                }
            }
            if (_Info == null)
            {
                PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();
                StartCoroutine(GUILogics.Instance.GivePopReward("Inventory", "[ff0000]Full![-]", -1, UICamera.lastHit.collider.transform.localPosition, 0f));
                Debug.Log("Full Inventory");
            }
        }
    }

    /// <summary>
    /// Gives the type token used as the third field of stacking records. Any type not listed falls
    /// back to "Material", the same mapping SetStringFormat uses.
    /// </summary>
    string AddSlotType(InventoryInfo._SlotType _SlotType)
    {
        switch (_SlotType)
        {
            case InventoryInfo._SlotType.Item: return "Item";
            case InventoryInfo._SlotType.Material: return "Material";
            case InventoryInfo._SlotType.Platform: return "Platform";
            case InventoryInfo._SlotType.ShopItem: return "ShopItem";
            case InventoryInfo._SlotType.Turret: return "Turret";
            case InventoryInfo._SlotType.Wall: return "Wall";
            default: return "Material";
        }
    }

    public string SetStringFormat(int ID, string SlotArt, int Amount, InventoryInfo._SlotType SlotType, int Level, int Kill, Vector3 POS)
    {
        char delimiter = '|';
        string TypeInsert = string.Empty;

        switch (SlotType)
        {
            case InventoryInfo._SlotType.Item: TypeInsert = "Item"; break;
            case InventoryInfo._SlotType.Material: TypeInsert = "Material"; break;
            case InventoryInfo._SlotType.Platform: TypeInsert = "Platform"; break;
            case InventoryInfo._SlotType.ShopItem: TypeInsert = "ShopItem"; break;
            case InventoryInfo._SlotType.Turret: TypeInsert = "Turret"; break;
            case InventoryInfo._SlotType.Wall: TypeInsert = "Wall"; break;
            default: TypeInsert = "Material"; break;
        }

        return SlotArt + delimiter + "ID" + ID + delimiter + Amount + delimiter + TypeInsert + delimiter + Level + delimiter + Kill + delimiter + POS.x + delimiter + POS.y + delimiter + POS.z;
    }

    /// <summary>
    /// Reads the nine-field layout by position: field 0 is stored under "ID", field 1 under
    /// "SpriteName", and so on through "Kill", all kept as strings. Only the position becomes a
    /// Vector3. Fewer than nine fields throws IndexOutOfRangeException.
    /// </summary>
    public Dictionary<string, object> DecodeString(string StringFormat)
    {
        Dictionary<string, object> ReturnArray = new Dictionary<string, object>();
        char delimiter = '|';

        string[] Substrings = StringFormat.Split(delimiter);

        // The coordinates are parsed before anything is added, so a non-numeric value throws
        // FormatException and no partial dictionary is returned.
        float x = (float)System.Convert.ToDouble(Substrings[6]);
        float y = (float)System.Convert.ToDouble(Substrings[7]);
        float z = (float)System.Convert.ToDouble(Substrings[8]);

        Vector3 Position = new Vector3(x, y, z);

        ReturnArray.Add("ID", Substrings[0]);
        ReturnArray.Add("SpriteName", Substrings[1]);
        ReturnArray.Add("Amount", Substrings[2]);
        ReturnArray.Add("Type", Substrings[3]);
        ReturnArray.Add("Level", Substrings[4]);
        ReturnArray.Add("Kill", Substrings[5]);
        ReturnArray.Add("Vector3", Position);

        return ReturnArray;
    }

    /// <summary>
    /// Clears Instance so later callers get null instead of a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;
        Destroy(this);
    }

    /// <summary>
    /// Clears Instance at quit as well, for code that still runs during shutdown.
    /// </summary>
    void OnApplicationQuit()
    {
        Instance = null;
        Destroy(this);
    }
}
