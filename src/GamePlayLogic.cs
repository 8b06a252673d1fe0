using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using Pathfinding;

/// <summary>
/// The game scene's world: its cameras, path finder and building grid, where placed turrets and
/// blocks are put, the heart that monsters walk to and the turrets they may attack.
/// </summary>
public class GamePlayLogic : MonoBehaviour {

	public static GamePlayLogic Instance;

	public Camera GameCamera;
	public Camera GuiCamera;
	public AstarPath GetPath;
	public BoxGrid GetGrid = new BoxGrid();

	// Parents of placed turrets and placed blocks
	public Transform PlayerOWN;
	public Transform PlayerOWNBlocks;
	public Transform HeartOfIsland;

	// Interface roots swapped between layers when a turret is mounted
	public GameObject GameGUI;
	public GameObject TurretGUI;

	// Turrets that monsters may attack on their way to the heart
	public List<Transform> AttackAbleTurrets = new List<Transform>();

	// Set when something has been placed on the map
	public bool MapChange;

	void Awake(){
		Instance = this;
		DatabaseController.FullyLoaded = false;
	}

	void Start(){
		if(GetPath == null){
			GetPath = AstarPath.active;
		}
		StartCoroutine(RebuildIsland());
	}

	/// <summary>
	/// Puts the island back as the record left it: placed blocks, harvested raw blocks, turrets,
	/// pending builds and harvests, craft stations, inventory and loadout, and the life and energy
	/// timers. It waits for the end of the first frame, after every object's Start, because every
	/// slot empties itself in its Start. The island's counters (workers, population, turrets) are
	/// counted again here, by the same calls that count them in play. A visit (scene 2) shows the
	/// friend's blocks and turrets only.
	/// </summary>
	IEnumerator RebuildIsland(){
		yield return new WaitForEndOfFrame();
		if(DatabaseController.Instance == null){
			yield break;
		}
		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		bool visit = Application.loadedLevel == 2;
		GameSparks.Core.GSData friend = DatabaseController.Instance.VisitPlayerData;
		List<string> placeBlock = visit ? friend.GetStringList("PlacedBlocks") : save.PlaceBlock;
		List<string> destroyBlock = visit ? friend.GetStringList("DestroyedBlocks") : save.DestroyBlock;
		List<string> turretStrings = visit ? friend.GetStringList("TurretString") : save.TurretString;

		if(!visit){
			save.DyMaxWorker = save.DecryptInt(save.MaxWorker);
			save.DyPopCap = 0;
			save.DyMail = 0;
			save.DyCurrentInventory = 1;
			save.HoldTurretAI = null;
			// A master shot a ready ammo clip: each clip's AmmoReload takes one and gives it back.
			save.MasterShotAmmo = GuiLabels.Instance.AmmoClip.Length;
			save.HoldTurret.Clear();
			save.PendingBlock.Clear();
		}

		// The lists are copied first: a spawned block or turret may write to the record.
		foreach(string block in new List<string>(placeBlock)){
			int split = block.IndexOf('|');
			SpawnFromRecord("BlockMaps", block.Substring(0, split), ParseVector(block.Substring(split + 1)), PlayerOWNBlocks);
		}

		foreach(string name in destroyBlock){
			GameObject raw = GameObject.Find(name);
			if(raw != null){
				Bounds bounds = raw.GetComponent<BoxCollider>().bounds;
				raw.SetActive(false);
				GetPath.UpdateGraphs(new GraphUpdateObject(bounds), 0f);
			}
		}

		foreach(string turretString in new List<string>(turretStrings)){
			// ID|Icon|Turret|Level|Kills|x|y|z, as SaveSystem.SaveTurrets writes it
			string[] data = turretString.Split('|');
			GameObject placed = SpawnFromRecord("Turrets", data[1], new Vector3(Convert.ToSingle(data[5]), Convert.ToSingle(data[6]), Convert.ToSingle(data[7])), PlayerOWN);
			if(placed == null || visit){
				continue;
			}
			TurretAI turret = placed.GetComponent<TurretAI>();
			turret.TurretID = Convert.ToInt32(data[0]);
			turret.TurretLevel = Convert.ToInt32(data[3]);
			turret.CurrentKill = Convert.ToInt32(data[4]);
			turret.TurretString = turretString;
			turret.CreateEventInfo();
			save.DyPopCap += save.PopCheck(turret.IconString);
			save.HoldTurret.Add(placed);
		}

		if(visit){
			DatabaseController.FullyLoaded = true;
			yield break;
		}

		foreach(string fakeString in new List<string>(save.FakeTurretString)){
			// index|turret|finish|x|y|z|level|isUpgrade, as BuildScript.BeingWorked writes it
			string[] data = fakeString.Split('|');
			GameObject fake = SpawnFromRecord("Turrets", data[1] + "_FAKE", new Vector3(Convert.ToSingle(data[3]), Convert.ToSingle(data[4]), Convert.ToSingle(data[5])), PlayerOWN);
			if(fake == null){
				continue;
			}
			BuildScript build = fake.GetComponent<BuildScript>();
			build.TempGameObject = fake;
			build.HoldLevel = Convert.ToInt32(data[6]);
			build.isUpgrade = Convert.ToBoolean(data[7]);
			build.ReloadBeingWorked(Convert.ToDateTime(data[2]), Convert.ToInt32(data[0]), data[1] + "_FAKE", fakeString);
			GetPath.UpdateGraphs(new GraphUpdateObject(fake.GetComponent<BoxCollider>().bounds), 0f);
		}

		foreach(string blockTimer in new List<string>(save.BlockTimer)){
			// name|finish, as CreateTimer.Init writes it
			int split = blockTimer.LastIndexOf('|');
			GameObject raw = GameObject.Find(blockTimer.Substring(0, split));
			if(raw != null && raw.GetComponent<CreateTimer>() == null){
				ReloadHarvest(raw, Convert.ToDateTime(blockTimer.Substring(split + 1)), save);
			}
		}

		ReloadCraftStations(save);
		ReloadSlots(save);

		foreach(StatsTimer timer in FindObjectsOfType<StatsTimer>()){
			string saved = timer.TimerType == StatsTimer._TimerType.LifeTimer ? save.LifeTimer : save.EnergyTimer;
			if(string.IsNullOrEmpty(saved)){
				// Starts only below the maximum.
				timer.StartTime();
			}
			else{
				string[] stamps = saved.Split('|');
				timer.RestartTime(Convert.ToDateTime(stamps[0]), Convert.ToDateTime(stamps[1]));
			}
		}

		// The gift timer goes on from the record (DatabaseController.SendGiftMail starts it); until
		// it ends, the friends gifted today stay greyed. A friend just visited can be visited again.
		if(!string.IsNullOrEmpty(save.GiftTimer)){
			GUILogics.Instance.CreateTimeManager(DatabaseController.Instance.gameObject, "GiftFriendTimeOut", Convert.ToDateTime(save.GiftTimer));
		}
		FacebookConnection.Instance.ResetRows();

		WaveSet.Instance.EnableOnScreenButtons();
		save.DyUpdate = true;
		DatabaseController.FullyLoaded = true;
	}

	GameObject SpawnFromRecord(string pool, string prefab, Vector3 position, Transform parent){
		if(!PoolManager.Pools[pool].prefabs.ContainsKey(prefab)){
			Debug.LogWarning("GamePlayLogic: the record names " + prefab + ", which the " + pool + " pool does not hold.");
			return null;
		}
		return GUILogics.Instance.SetObject(prefab, pool, position, parent);
	}

	// Reads Vector3.ToString: "(x, y, z)"
	static Vector3 ParseVector(string text){
		string[] parts = text.Trim('(', ')').Split(new string[]{ ", " }, StringSplitOptions.None);
		return new Vector3(Convert.ToSingle(parts[0]), Convert.ToSingle(parts[1]), Convert.ToSingle(parts[2]));
	}

	// The harvest as ObjectInteraction.CheckObjectInfo starts it, resumed at its saved finish.
	void ReloadHarvest(GameObject raw, DateTime finish, SaveSystem save){
		string rawName = ObjectInteraction.Instance.RawBlockName(raw.name);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt totalTime, expAmount, goldAmount, hammerLevel;
		ObjectInteraction.Instance.RawBlockValues(rawName, out totalTime, out expAmount, out goldAmount, out hammerLevel);

		CreateTimer timer = ObjectInteraction.Instance.HarvestTimer(raw, rawName, expAmount, goldAmount);
		timer.ReloadTime(finish, raw);
		save.PendingBlock.Add(raw);
	}

	// Each station's inputs come from PendingCraftList ("OneTwo|Raw Wood": station One, input Two);
	// a running craft from its CraftSlot record ("result|finish").
	void ReloadCraftStations(SaveSystem save){
		foreach(CraftSlot station in GuiLabels.Instance.CraftSlotList){
			station.CheckingUnlock();
			string prefix, crafting;
			switch(station.CraftList){
				case CraftSlot._CraftList.CraftSlotOne: prefix = "One"; crafting = save.CraftSlotOne; break;
				case CraftSlot._CraftList.CraftSlotTwo: prefix = "Two"; crafting = save.CraftSlotTwo; break;
				case CraftSlot._CraftList.CraftSlotThree: prefix = "Three"; crafting = save.CraftSlotThree; break;
				default: prefix = "Four"; crafting = save.CraftSlotFour; break;
			}
			bool filled = FillCraftInput(station.One, prefix + "One|", save) | FillCraftInput(station.Two, prefix + "Two|", save) | FillCraftInput(station.Three, prefix + "Three|", save);

			if(!string.IsNullOrEmpty(crafting)){
				int split = crafting.LastIndexOf('|');
				station.ReloadCrafting(crafting.Substring(0, split), Convert.ToDateTime(crafting.Substring(split + 1)));
				station.ResultAmountLabel.text = station.Amount.ToString();
				NGUITools.SetActive(station.CraftButton, false);
				NGUITools.SetActive(station.CraftCancel, true);
			}
			else if(filled){
				station.CheckMaterials();
			}
		}
	}

	bool FillCraftInput(InventoryInfo input, string key, SaveSystem save){
		string entry = save.PendingCraftList.Find(x => x.StartsWith(key));
		if(entry == null){
			return false;
		}
		string art = entry.Substring(key.Length);
		input.isSlotTaken = true;
		input.hasMultiples = true;
		input.SlotType = InventoryInfo._SlotType.Material;
		input.SlotArt = art;
		input.InventoryString = art + "|1|Material";
		input.SetIcon();
		return true;
	}

	// Inventory pages up to InventoryLevel are open; InventoryItem fills the inventory slots and
	// EquiptList the loadout, in order.
	void ReloadSlots(SaveSystem save){
		Inventory inventory = Inventory.Instance;
		UnlockInventoryPages(save);
		FillSlots(inventory.MaterialSlots, save.InventoryItem, true);
		FillSlots(inventory.TowerSlots, save.EquiptList, false);
	}

	// Also when a page is bought (UITransitions.SubmitProduct).
	public void UnlockInventoryPages(SaveSystem save){
		Inventory inventory = Inventory.Instance;
		for(int page = 1; page < inventory.InvenotrySlots.Length; page++){
			foreach(InventoryInfo slot in inventory.InvenotrySlots[page].GetComponentsInChildren<InventoryInfo>(true)){
				slot.isUnlock = page <= save.DecryptInt(save.InventoryLevel);
			}
		}
	}

	void FillSlots(InventoryInfo[] slots, List<string> items, bool unlockedOnly){
		int next = 0;
		foreach(string item in items){
			// "art|amount|Type", or a packed turret's record "ID|Icon|Turret|Level|Kills|x|y|z"
			string[] data = item.Split('|');
			if(data.Length < 3){
				Debug.LogWarning("GamePlayLogic: the record holds an item without its art, amount and type: '" + item + "'");
				continue;
			}
			while(next < slots.Length && unlockedOnly && !slots[next].isUnlock){
				next++;
			}
			if(next >= slots.Length){
				Debug.LogWarning("GamePlayLogic: no free slot for " + item);
				return;
			}
			InventoryInfo slot = slots[next++];
			bool turret = data.Length > 3;
			slot.isSlotTaken = true;
			slot.SlotType = turret ? InventoryInfo._SlotType.Turret : (InventoryInfo._SlotType)Enum.Parse(typeof(InventoryInfo._SlotType), data[2]);
			slot.SlotArt = turret ? data[1] : data[0];
			slot.SlotAmount = turret ? 0 : Convert.ToInt32(data[1]);
			slot.hasMultiples = slot.SlotType == InventoryInfo._SlotType.Material || slot.SlotType == InventoryInfo._SlotType.Wall;
			slot.InventoryString = item;
			slot.SetIcon();
		}
	}

	void OnDestroy(){
		if(Instance == this){
			Instance = null;
		}
	}

	public void AddToAttackable(Transform turret){
		if(!AttackAbleTurrets.Contains(turret)){
			AttackAbleTurrets.Add(turret);
		}
	}

	public void RemoveFromAttackable(Transform turret){
		AttackAbleTurrets.Remove(turret);
	}
}
