/*
 * Four island tests and one shop test, each seeding the server record through LaunchWith and
 * checking the save lists, currencies and slot widgets after simulated clicks, taps and frames.
 * The tests cover inventory and loadout moves, turret sales, building and taking back walls in
 * edit mode, shop-bought turrets that build on a timer, and diamond purchases. Several tests
 * relaunch at the end and check the state again, so a change only shown on screen and never sent
 * to the server fails them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Inventory moves and sales, building on the island in edit mode, and the diamond shop.
public class InventoryBuildShopTests : EngineTest
{
	static SaveSystem Save { get { return DatabaseController.Instance.GetSaveSystem; } }

	// The record as the server keeps it after earlier play: launch, change it, save, and launch again on it.
	void LaunchWith(System.Action<SaveSystem> record)
	{
		// Order matters: the first launch creates the SaveSystem the callback edits, and SaveAll
		// plus a second of frames lets the record reach the server before the relaunch loads it
		// back into a fresh SaveSystem.
		Program.Launch();
		record(Save);
		Save.SaveAll();
		EngineHost.Run(1f);
		Relaunch();
		Program.Launch();
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so clicking a hidden panel's button fails on a
	/// null here.
	/// </summary>
	static void Click(string name) { SceneKit.Click(GameObject.Find(name)); }
	static InventoryInfo Slot(string name) { return GameObject.Find(name).GetComponent<InventoryInfo>(); }
	/// <summary>
	/// Depth is dropped because the EasyTouch raise calls take a 2D screen point.
	/// </summary>
	static Vector2 OnScreen(Vector3 world)
	{
		Vector3 p = GamePlayLogic.Instance.GameCamera.WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}
	/// <summary>
	/// Compares whole label text, colour tags included, so callers pass the tagged string.
	/// </summary>
	static bool Shown(string text) { return Object.FindObjectsOfType<UILabel>().Any(l => l.text == text); }
	// A monster's hit as its event trigger delivers it.
	static void Hit(GameObject block, float damage)
	{
		// A single MonsterDamage entry with the given value stands in for a monster's attack.
		var hit = new PathologicalGames.EventInfoList();
		hit.Add(new PathologicalGames.EventInfo { name = "MonsterDamage", value = damage });
		block.GetComponent<PathologicalGames.Targetable>().OnHit(hit, new PathologicalGames.Target());
	}

	[Fact]
	public void ItemsMoveBetweenInventoryAndLoadout_AndTurretSellsForGold()
	{
		const string turret = "3|TurretGun|Turret|2|7|0|1|0";
		// Inventory entries are "art|amount|type" strings, and the turret keeps its longer form.
		LaunchWith(s => { s.InventoryItem.Add("Dirt Grass|5|Wall"); s.InventoryItem.Add(turret); });
		Assert.Equal("Dirt Grass", Slot("Slot_1_1").SlotArt);

		// Outside the inventory view, clicking an inventory slot sends its item to the next free
		// loadout slot, so Slot_1_2 holds the turret once the dirt has moved up.
		Click("Slot_1_1");
		Click("Slot_1_2");
		Assert.Equal(5, (int)Slot("Loadout_1").SlotAmount);
		Assert.Equal("TurretGun", Slot("Loadout_2").SlotArt);
		Assert.Equal(new[] { "Dirt Grass|5|Wall", turret }, Save.EquiptList);
		Assert.Empty(Save.InventoryItem);

		Click("Button_Inventory");
		// With the inventory open, a loadout click goes the other way, back into the inventory
		// list.
		Click("Loadout_1");
		Assert.False(Slot("Loadout_1").isSlotTaken);
		Assert.Equal(new[] { "Dirt Grass|5|Wall" }, Save.InventoryItem);
		Assert.Equal(new[] { turret }, Save.EquiptList);
		Click("Button_Inventory");

		int gold = Save.GoldAmount;
		Click("Button_Shop");
		// In shop mode, clicking a loaded turret opens its sell panel instead of moving it.
		Click("Loadout_2");
		Assert.True(GameObject.Find("Panel_Sell") != null);
		Assert.Equal("332", GameObject.Find("Panel_Sell").GetComponent<TurretPopup>().KillLabel.text);
		Click("Button_Sell");
		Assert.Null(GameObject.Find("Panel_Sell")); // closed: the same sale can't be paid twice
		Assert.Equal(gold + 332, (int)Save.GoldAmount);
		Assert.False(Slot("Loadout_2").isSlotTaken);
		Assert.Empty(Save.EquiptList);

		// No SaveAll here: the moves and the sale must already have reached the server through
		// their own saves.
		EngineHost.Run(1f);
		Relaunch();
		Program.Launch();
		Assert.Equal(new[] { "Dirt Grass|5|Wall" }, Save.InventoryItem);
		Assert.Empty(Save.EquiptList);
		Assert.Equal(gold + 332, (int)Save.GoldAmount);
		Assert.Equal("Dirt Grass", Slot("Slot_1_1").SlotArt);

		// Crafted walls whose names begin alike keep a stack each, in the inventory and the loadout.
		Inventory.Instance.SendToInventory("Drywall White Tile", 3, InventoryInfo._SlotType.Wall, null);
		// Placed after the longer name, so a prefix lookup would wrongly add these two walls to
		// the first stack.
		Inventory.Instance.SendToInventory("Drywall White", 2, InventoryInfo._SlotType.Wall, null);
		Click("Slot_1_2");
		Click("Slot_1_3");
		Assert.Equal(new[] { "Drywall White Tile|3|Wall", "Drywall White|2|Wall" }, Save.EquiptList);
	}

	[Fact]
	public void WallIsPlacedInEditMode_TakenBackUnlessATurretIsOnTop_AndLeavingEditModeSaves()
	{
		// Loadout_1 starts with five walls and Loadout_2 with a turret.
		LaunchWith(s => { s.EquiptList.Add("Dirt Grass|5|Wall"); s.EquiptList.Add("2|TurretGun|Turret|0|0|0|1|0"); });
		Vector3 cell = new Vector3(6, 1, -4), top = new Vector3(6, 2, -4);
		Click("Button_EditModeOn");
		Click("Loadout_1");
		// A tap at the centre of ground cell (6.5, -3.5) snaps to the cell and places the wall one
		// unit up, at (6, 1, -4).
		EasyTouch.RaiseSimpleTap(OnScreen(new Vector3(6.5f, 0, -3.5f)));
		EngineHost.Frame();
		GameObject wall = GamePlayLogic.Instance.PlayerOWNBlocks.GetChild(0).gameObject;
		Assert.Equal(cell, wall.transform.position);
		// Placed blocks are recorded as "name|position" in Vector3's string form.
		Assert.Equal(new[] { "Dirt Grass|" + cell }, Save.PlaceBlock);
		Assert.Equal("Dirt Grass|4|Wall", Save.EquiptList[0]);

		// A monster's hits shake the wall; the one that fells it takes its record along. Placed again from the pool, it takes hits.
		Hit(wall, 9);
		// The short pause lets the shake from the first hit run before the felling hit lands.
		EngineHost.Run(0.06f);
		Hit(wall, 1);
		Assert.False(wall.activeSelf);
		Assert.Empty(Save.PlaceBlock);
		// The same GameObject comes back active, so the wall is reused from the pool rather than
		// made anew.
		EasyTouch.RaiseSimpleTap(OnScreen(new Vector3(6.5f, 0, -3.5f)));
		EngineHost.Frame();
		Assert.True(wall.activeSelf);
		Hit(wall, 1);
		Assert.Equal(9, wall.GetComponent<PlayerBlockScript>().HP);

		// The double tap aims one cell above the wall; half a second lets the take-back finish.
		EasyTouch.RaiseDoubleTap(OnScreen(top));
		EngineHost.Run(0.5f);
		Assert.False(wall.activeSelf);
		Assert.Empty(Save.PlaceBlock);
		Assert.Equal("Dirt Grass|4|Wall", Save.EquiptList[0]);

		// Built again, with the turret on it: a wall under a turret stays.
		EasyTouch.RaiseSimpleTap(OnScreen(new Vector3(6.5f, 0, -3.5f)));
		Click("Loadout_2");
		// A tap on top of the wall puts the turret one cell higher, at (6, 3, -4); the last three
		// fields of its string hold that position.
		EasyTouch.RaiseSimpleTap(OnScreen(top));
		EngineHost.Frame();
		Assert.Equal(new[] { "2|TurretGun|Turret|0|0|6|3|-4" }, Save.TurretString);
		// With a turret resting on it, the double tap leaves the wall and its record in place.
		EasyTouch.RaiseDoubleTap(OnScreen(top));
		EngineHost.Run(0.5f);
		Assert.Equal(new[] { "Dirt Grass|" + cell }, Save.PlaceBlock);

		// Only leaving edit mode saves here; there is no SaveAll before the relaunch.
		Click("Button_EditModeOff");
		EngineHost.Run(1f);
		Relaunch();
		Program.Launch();
		Assert.Equal(cell, GamePlayLogic.Instance.PlayerOWNBlocks.GetChild(0).position);
		Assert.Equal(new Vector3(6, 3, -4), Save.HoldTurret[0].transform.position);
		// Counting the walls: 5, placed 4, felled without return, placed 3, taken back 4, placed
		// 3.
		Assert.Equal(3, (int)Slot("Loadout_1").SlotAmount);
	}

	[Fact]
	public void BoughtTurretBuildsBehindTimer_IsDraggedAndPacked()
	{
		// Two identical shop turrets, so placing one must leave the other in the loadout.
		LaunchWith(s => { s.EquiptList.Add("TurretGun|1|ShopItem"); s.EquiptList.Add("TurretGun|1|ShopItem"); });
		int xp = Save.XP;
		Click("Button_EditModeOn");
		Click("Loadout_1");
		EasyTouch.RaiseSimpleTap(OnScreen(new Vector3(-5.5f, 0, -3.5f)));
		EngineHost.Frame();
		// While the turret builds, it holds the one worker and one population point.
		Assert.Equal(0, Save.DyMaxWorker);
		Assert.Equal(1, Save.DyPopCap);
		// The building turret is kept in a separate list, in a "0|TurretGun|..." form, until its
		// timer ends.
		Assert.Single(Save.FakeTurretString);
		Assert.StartsWith("0|TurretGun|", Save.FakeTurretString[0]);
		Assert.Equal(new[] { "TurretGun|1|ShopItem" }, Save.EquiptList); // the other one stays

		// 62 seconds of frames is enough for the build timer. The placeholder is then turned into
		// a real turret at (-6, 1, -4), the worker is freed, and 30 XP is paid.
		EngineHost.Run(62f);
		Assert.Empty(Save.FakeTurretString);
		Assert.Equal(new[] { "0|TurretGun|Turret|0|0|-6|1|-4" }, Save.TurretString);
		Assert.Equal(1, Save.DyMaxWorker);
		Assert.Equal(xp + 30, (int)Save.XP);
		TurretAI gun = Save.HoldTurret[0].GetComponent<TurretAI>();

		// A drag runs as start, move and release; the release point (-10, 1, -4) is where the
		// turret ends up and what its record holds.
		EasyTouch.RaiseTouchStart(OnScreen(gun.transform.position));
		EasyTouch.RaiseDrag(OnScreen(new Vector3(-9.5f, 0, -3.5f)), Vector2.zero);
		EasyTouch.RaiseTouchUp(OnScreen(new Vector3(-10, 1, -4)));
		Assert.Equal(new Vector3(-10, 1, -4), gun.transform.position);
		Assert.Equal(new[] { "0|TurretGun|Turret|0|0|-10|1|-4" }, Save.TurretString);

		Click("Button_EditModeOff");
		// Outside edit mode a tap on the turret opens its panel, and 0.6 seconds lets it appear
		// before Pack is pressed.
		EasyTouch.RaiseSimpleTap(OnScreen(gun.transform.position));
		EngineHost.Run(0.6f);
		Click("Button_Pack");
		Assert.Empty(Save.TurretString);
		Assert.Equal(0, Save.DyPopCap);
		// Packing frees the population point and sends the turret to the inventory with its string
		// unchanged.
		Assert.Equal(new[] { "0|TurretGun|Turret|0|0|-10|1|-4" }, Save.InventoryItem);
		Assert.Equal("TurretGun", Slot("Slot_1_1").SlotArt);
	}

	[Fact]
	public void ShopProductsTakeDiamondsAndRaiseLevels_UntilMaxed_DiamondPacksStayUnpaid()
	{
		// 1003 diamonds pay exactly for the items bought below.
		LaunchWith(s => { s.DiamondAmount = 1003; s.MaxWorker = 4; s.DyMaxHealth = 4; });
		GameObject worker = GameObject.Find("Shop_Worker");
		Assert.Equal("250", worker.GetComponent<ShopText>().DiamondLabel.text);
		Click("Shop_Worker");
		Click("Button_Buy");
		// 1003 - 250 = 753. The worker limit goes from 4 to 5 and the entry is then shown as maxed
		// and can no longer be clicked.
		Assert.Equal(753, (int)Save.DiamondAmount);
		Assert.Equal(5, (int)Save.MaxWorker);
		Assert.Equal(5, Save.DyMaxWorker);
		Assert.False(worker.GetComponent<BoxCollider>().enabled);
		Assert.True(worker.GetComponent<ShopText>().Max.activeSelf);

		Assert.Equal("3", GameObject.Find("Shop_Life").GetComponent<ShopText>().DiamondLabel.text);
		Click("Shop_Life");
		Click("Button_Buy");
		// Buying life for 3 diamonds refills it from 4 to 10.
		Assert.Equal(10, (int)Save.DyMaxHealth);
		Click("Shop_SilverHammer");
		Click("Button_Buy");
		// Once bought, the silver hammer's entry disappears and its hammer icon shows.
		Assert.Null(GameObject.Find("Shop_SilverHammer"));
		Assert.True(Inventory.Instance.HammerGUI[1].activeSelf);
		Click("Shop_GoldHammer");
		Click("Button_Buy");
		// The two hammers take the remaining 750 diamonds, leaving none.
		Assert.Equal(0, (int)Save.DiamondAmount);
		Assert.Equal(2, (int)Save.HammerLevel);
		Assert.False(GameObject.Find("Shop_GoldHammer").GetComponent<BoxCollider>().enabled);

		// Too few diamonds: the shortfall shows and nothing is bought.
		Click("Shop_Craft");
		Click("Button_Buy");
		// With no diamonds left, the 250 craft price shows in red and the level stays at 0.
		Assert.Equal(0, (int)Save.CraftLevel);
		Assert.True(Shown("[ff0000]250"));

		// A diamond pack is real money: the store has its price from the server; the purchase waits for the
		// Google sign-in, then goes to the server's receipt check, which refuses it, and nothing is granted.
		GlobalPayment store = DatabaseController.Instance.GetPayment;
		Assert.Equal("4.99", store.CoinPrice[1]);
		Click("Shop_DI500");
		Click("Button_Buy");
		EngineHost.Run(0.5f);
		// The pack purchase waits for Google sign-in with CommitToBuy set; a second Buy after
		// sign-in is granted sends it on.
		Assert.True(store.CommitToBuy);
		GooglePlayConnection.GrantSignIn = true;
		Click("Button_Buy");
		EngineHost.Run(1f);
		// The refused receipt clears CommitToBuy and adds no diamonds.
		Assert.False(store.CommitToBuy);
		Assert.Equal(0, (int)Save.DiamondAmount);

		Relaunch();
		Program.Launch();
		Assert.Equal(5, (int)Save.MaxWorker);
		Assert.Equal(2, (int)Save.HammerLevel);
		Assert.False(GameObject.Find("Shop_Worker").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void BoughtInventoryPageTakesItems_AndIsPaged()
	{
		LaunchWith(s =>
		{
			s.DiamondAmount = 500;
			// Six raw materials fill the first inventory page.
			foreach (string raw in new[] { "Dirt", "Bush", "Wood", "Sand", "Water", "Stone" }) s.InventoryItem.Add("Raw " + raw + "|1|Material");
			s.EquiptList.Add("Wood Light|5|Wall");
			s.EquiptList.Add("3|TurretGun|Turret|0|0|0|1|0");
		});
		Click("Button_Inventory");
		Click("Loadout_1");
		Assert.True(Slot("Loadout_1").isSlotTaken);
		// A seventh item is refused, stays in its loadout slot and "Full!" is shown in red.
		Assert.True(Shown("[ff0000]Full![-]"));
		Click("Loadout_2"); // a turret doesn't go into the locked page either
		Assert.True(Slot("Loadout_2").isSlotTaken);
		Assert.False(Slot("Slot_2_1").isSlotTaken);

		Click("Shop_Inventory");
		// The second page costs the 500 diamonds held, and its price then rises to 1000.
		Click("Button_Buy");
		Assert.Equal(2, (int)Save.InventoryLevel);
		Assert.Equal("1000", GameObject.Find("Shop_Inventory").GetComponent<ShopText>().DiamondLabel.text);
		Click("Loadout_1");
		Assert.Contains("Wood Light|5|Wall", Save.InventoryItem);

		// Paging slides the page's slot group to local zero, and the next-page button hides on the
		// last page.
		Click("Button_NextPage");
		Assert.Equal("Wood Light", Slot("Slot_2_1").SlotArt);
		Assert.Equal(Vector3.zero, Inventory.Instance.InvenotrySlots[2].transform.localPosition);
		Assert.Null(GameObject.Find("Button_NextPage"));
		Click("Button_PreviousPage");
		Assert.Equal(Vector3.zero, Inventory.Instance.InvenotrySlots[1].transform.localPosition);
		Assert.NotEqual(Vector3.zero, Inventory.Instance.InvenotrySlots[2].transform.localPosition);
	}
}
