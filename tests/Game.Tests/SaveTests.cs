/*
 * A saved record comes back intact after a relaunch: amounts are set through the SaveSystem, sent
 * with SaveAll, and read from a new SaveSystem instance.
 */
using System.Collections.Generic;
using Xunit;

// The record: SaveAll sends it through DatabaseController to the server; the next run's VitalData brings it back.
public class SaveTests : EngineTest
{
	[Fact]
	public void SavedRecordComesBackIntoFreshSaveSystem()
	{
		Program.Launch();
		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		save.GoldAmount = 1234;
		save.DiamondAmount = 56;
		save.SkillPoints = 3;
		save.TotalSkillPoints = 7;
		save.TodayGift.Add("Friend1");
		save.EarnedAchievement.Add("The Crafter");
		save.PaymentID.Add("Order-1");
		save.SaveAll();
		// A second of frames lets the save reach the server before the relaunch.
		UnityEngine.EngineHost.Run(1f);

		Relaunch();
		Program.Launch();
		SaveSystem loaded = DatabaseController.Instance.GetSaveSystem;
		// A new instance means the values below came from the server and not from memory.
		Assert.NotSame(save, loaded);
		Assert.False(loaded.NewPlayer);
		// Amounts are held encrypted and read back through DecryptInt.
		Assert.Equal(1234, loaded.DecryptInt(loaded.GoldAmount));
		Assert.Equal(56, loaded.DecryptInt(loaded.DiamondAmount));
		Assert.Equal(3, loaded.DecryptInt(loaded.SkillPoints));
		Assert.Equal(7, loaded.DecryptInt(loaded.TotalSkillPoints));
		Assert.Equal(new List<string> { "Friend1" }, loaded.TodayGift);
		Assert.Equal(new List<string> { "The Crafter" }, loaded.EarnedAchievement);
		Assert.Equal(new List<string> { "Order-1" }, loaded.PaymentID);
	}
}
