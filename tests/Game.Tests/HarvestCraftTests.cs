/*
 * Drives harvesting and crafting through the running engine as a player would: screen taps on
 * island blocks, clicks on pop-up, inventory and station buttons, and simulated time advanced with
 * EngineHost.Run. Each test launches the program on the data folder EngineTest prepares. Several
 * tests call Relaunch and Program.Launch midway to check that saved harvest and craft timers
 * resume in the next run. Harvest and Load are the input helpers the tests build on. Count and
 * Popped read results back from inventory slots and the labels on screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Harvesting raw blocks (tap, pop-up, timer, reward) and crafting blocks at a station.
public class HarvestCraftTests : EngineTest
{
	/// <summary>
	/// Looked up on every use, so after Relaunch and Program.Launch it reads the new run's save
	/// rather than a reference kept from the run before.
	/// </summary>
	static SaveSystem Save { get { return DatabaseController.Instance.GetSaveSystem; } }

	// Taps the raw block on the island and presses Harvest on its pop-up.
	static GameObject Harvest(string name)
	{
		GameObject raw = GameObject.Find(name);
		// The block's world position becomes a screen point, and its depth is dropped for the
		// two-dimensional tap.
		Vector3 p = GamePlayLogic.Instance.GameCamera.WorldToScreenPoint(raw.transform.position);
		EasyTouch.RaiseSimpleTap(new Vector2(p.x, p.y));
		// Lets 0.6 s of engine time pass after the tap before the pop-up is searched for.
		EngineHost.Run(0.6f);
		// Single fails the test if no pop-up, or more than one, belongs to this block.
		RawPopUp popUp = Object.FindObjectsOfType<RawPopUp>().Single(r => r.SelectedGameObject == raw);
		SceneKit.Click(popUp.Harvest);
		return raw;
	}

	static int Count(string art)
	{
		// Only the first taken slot holding this art is read, and an absent art gives 0 instead of
		// throwing.
		InventoryInfo slot = Inventory.Instance.MaterialSlots.FirstOrDefault(s => s.isSlotTaken && s.SlotArt == art);
		return slot == null ? 0 : (int)slot.SlotAmount;
	}

	static bool Popped(string text)
	{
		// The texts passed in carry NGUI colour prefixes such as [ff0000], so the match is on the
		// label's raw text with the tag included.
		return Object.FindObjectsOfType<UILabel>().Any(l => l.text == text);
	}

	// Puts materials in the inventory as a harvest does, then taps the slot once per material (each goes to a station).
	static CraftSlot Load(params string[] arts)
	{
		foreach (string art in arts) Inventory.Instance.SendToInventory(art, 1, InventoryInfo._SlotType.Material, null);
		// The slot is looked up again before each click, since a click can empty the stack it
		// draws from. With three equal arts, all three clicks take from the same slot.
		foreach (string art in arts) SceneKit.Click(Inventory.Instance.MaterialSlots.First(s => s.isSlotTaken && s.SlotArt == art).gameObject);
		return GuiLabels.Instance.CraftSlotList[0];
	}

	[Fact]
	public void HarvestTimerRunsOut_MaterialGoesToInventory_AndSurvivesRestart()
	{
		Program.Launch();
		// Both values are taken before the harvest, so the reward is checked as a difference.
		int gold = Save.GoldAmount, xp = Save.XP;
		GameObject raw = Harvest("Raw Dirt 1");
		Assert.NotNull(raw.GetComponent<CreateTimer>());
		Assert.Contains(Save.BlockTimer, s => s.StartsWith("Raw Dirt 1|"));
		// The only worker is busy: another block does not start.
		Harvest("Raw Bush 1");
		Assert.Null(GameObject.Find("Raw Bush 1").GetComponent<CreateTimer>());
		Assert.True(Popped("[ff0000]0"));

		// The next run resumes the saved harvest.
		EngineHost.Run(1f);
		Relaunch();
		Program.Launch();
		raw = GameObject.Find("Raw Dirt 1");
		Assert.NotNull(raw.GetComponent<CreateTimer>());
		// Eight seconds is long enough for the resumed dirt harvest to end. It leaves the block
		// hidden, listed in DestroyBlock, and its timer record removed.
		EngineHost.Run(8f);
		Assert.False(raw.activeSelf);
		Assert.Contains("Raw Dirt 1", Save.DestroyBlock);
		Assert.Empty(Save.BlockTimer);
		Assert.Equal(1, Count("Raw Dirt"));
		Assert.Contains("Raw Dirt|1|Material", Save.InventoryItem);
		Assert.Equal(gold + 10, (int)Save.GoldAmount);
		Assert.Equal(xp + 15, (int)Save.XP);
		Assert.Equal(1, Save.DyMaxWorker);

		// A 90 s harvest ends on time though a save's answer sets the clock midway.
		GameObject wood = Harvest("Raw Wood 1");
		// 60 s, then a save, then 28 s leaves the wood still standing at 88 s. A further 4 s
		// removes it by 92 s, so the end falls within that window despite the save midway.
		EngineHost.Run(60f);
		Save.SaveAll();
		EngineHost.Run(28f);
		Assert.True(wood.activeSelf);
		EngineHost.Run(4f);
		Assert.False(wood.activeSelf);

		// A reward of raw blocks that shows pays them into the inventory.
		GiveRewardOnEnable reward = SceneKit.Prefab("Reward", null).AddComponent<GiveRewardOnEnable>();
		reward.RewardType = GiveRewardOnEnable._RewardType.Wood;
		reward.RewardAmount = 2;
		reward.gameObject.SetActive(true);
		EngineHost.Run(0.1f);
		// The harvested wood gives 1, plus the reward's 2, for 3.
		Assert.Equal(3, Count("Raw Wood"));
	}

	[Fact]
	public void HarvestFinishNow_PaysDiamonds_TooFewShowsError_HammerRequired()
	{
		Program.Launch();
		GameObject sand = Harvest("Raw Sand 1");
		Assert.Null(sand.GetComponent<CreateTimer>());
		Assert.True(Popped("[ff0000]Required"));

		GameObject wood = Harvest("Raw Wood 1");
		EngineHost.Run(1f);
		// The block timer's AlphaSprite serves as its finish-now button.
		GameObject finish = Object.FindObjectOfType<BlockTimers>().AlphaSprite.gameObject;
		Save.DiamondAmount = 0;
		SceneKit.Click(finish);
		Assert.True(Popped("[ff0000]1"));
		Assert.Equal(0, (int)Save.DiamondAmount);
		// Without enough diamonds, the harvest's TimeOut is still pending and nothing is charged.
		Assert.True(wood.GetComponent<CreateTimer>().IsInvoking("TimeOut"));

		Save.DiamondAmount = 20;
		SceneKit.Click(finish);
		EngineHost.Run(3f);
		// 20 down to 19 shows that finishing this harvest early costs one diamond.
		Assert.Equal(19, (int)Save.DiamondAmount);
		Assert.False(wood.activeSelf);
		Assert.Equal(1, Count("Raw Wood"));
	}

	[Fact]
	public void CraftTimerRunsOut_FiveBlocksGoToInventory()
	{
		Program.Launch();
		CraftSlot station = Load("Raw Dirt", "Raw Dirt", "Raw Dirt");
		Assert.Equal("Dirt Grass", station.Result.spriteName);
		Assert.Equal("5", station.ResultAmountLabel.text);
		// All three dirt moved into the station, so none is left in the inventory.
		Assert.Equal(0, Count("Raw Dirt"));

		SceneKit.Click(station.CraftButton);
		Assert.StartsWith("Dirt Grass|", Save.CraftSlotOne);
		// The next run resumes the saved craft.
		EngineHost.Run(1f);
		Relaunch();
		Program.Launch();
		station = GuiLabels.Instance.CraftSlotList[0];
		Assert.True(station.isCrafting);
		Assert.Equal("5", station.ResultAmountLabel.text);
		// Seventeen seconds of the resumed run are enough to end the craft and clear both its save
		// records.
		EngineHost.Run(17f);
		Assert.False(station.isCrafting);
		Assert.Equal("", Save.CraftSlotOne);
		Assert.Empty(Save.PendingCraftList);
		Assert.Equal(5, Count("Dirt Grass"));
		Assert.Equal(new[] { "Dirt Grass|5|Wall" }, Save.InventoryItem);
	}

	[Fact]
	public void CraftFinishNow_PaysDiamonds_TooFewDoesNothing()
	{
		Program.Launch();
		int xp = Save.XP;
		CraftSlot station = Load("Raw Wood", "Raw Wood", "Raw Wood");
		Assert.Equal("Wood Light", station.Result.spriteName);
		SceneKit.Click(station.CraftButton);
		EngineHost.Run(1f);
		// The finish-now price is read after one second of crafting.
		int price = int.Parse(station.FinishDiamoundAmount.text);
		Assert.Equal(4, price);

		GameObject finishButton = station.InfoTimer.transform.Find("Button_FinishNow").gameObject;
		// One diamond short of the price, the click leaves the craft running and the diamonds
		// unchanged.
		Save.DiamondAmount = price - 1;
		SceneKit.Click(finishButton);
		Assert.True(station.isCrafting);
		Assert.Equal(price - 1, (int)Save.DiamondAmount);

		Save.DiamondAmount = 20;
		SceneKit.Click(finishButton);
		Assert.False(station.isCrafting);
		// With 20 diamonds and a price of 4, 16 remain, and the craft ends at once.
		Assert.Equal(20 - price, (int)Save.DiamondAmount);
		Assert.Equal(xp + 4, (int)Save.XP);
		Assert.Equal(5, Count("Wood Light"));
	}

	[Fact]
	public void CancelCraft_KeepsMaterialsInStation_TappedInputsGoBack()
	{
		Program.Launch();
		Inventory.Instance.SendToInventory("Raw Dirt", 3, InventoryInfo._SlotType.Material, null);
		CraftSlot station = GuiLabels.Instance.CraftSlotList[0];
		// Each click moves one dirt from the stack of three into the station.
		for (int i = 0; i < 3; i++) SceneKit.Click(Inventory.Instance.MaterialSlots[0].gameObject);
		SceneKit.Click(station.CraftButton);
		SceneKit.Click(station.CraftCancel);
		Assert.False(station.isCrafting);
		Assert.Equal("", Save.CraftSlotOne);
		Assert.True(station.CraftButton.activeSelf);
		Assert.DoesNotContain(AndroidNotificationManager.Instance.LocalNotifications, n => n.title == "Craft Complete!");
		// Twenty seconds passes the craft time seen in the earlier test, so a cancelled craft
		// gives no product.
		EngineHost.Run(20f);
		Assert.Equal(0, Count("Dirt Grass"));

		// Tapping each station input sends its material back, restoring one stack of three.
		foreach (InventoryInfo input in new[] { station.One, station.Two, station.Three }) SceneKit.Click(input.gameObject);
		Assert.Equal(3, Count("Raw Dirt"));
		Assert.Equal(new[] { "Raw Dirt|3|Material" }, Save.InventoryItem);
		Assert.Empty(Save.PendingCraftList);
	}

	[Fact]
	public void UnknownRecipeShowsNoResult_StationAboveCraftLevelStaysLocked()
	{
		Program.Launch();
		CraftSlot station = Load("Raw Dirt", "Raw Dirt", "Raw Gold");
		// Dirt, dirt and gold match no recipe, so the result shows a question mark and the craft
		// button cannot be pressed.
		Assert.Equal("Question_Mark", station.Result.spriteName);
		Assert.False(station.CraftButton.GetComponent<BoxCollider>().enabled);

		CraftSlot locked = GuiLabels.Instance.CraftSlotList[1];
		Assert.False(locked.isUnlock);
		Assert.True(locked.UnlockObject.activeSelf);
		// Station 0 already holds three inputs and station 1 is locked, so this tap finds no
		// place. It shows Full! and leaves the bush in the inventory.
		Load("Raw Bush");
		Assert.True(Popped("[fff000]Full!"));
		Assert.False(locked.One.isSlotTaken);
		Assert.Equal(1, Count("Raw Bush"));
	}
}
