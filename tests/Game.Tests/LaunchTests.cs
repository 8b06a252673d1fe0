using System.Text.Json;
using GameSparks.Core;
using UnityEngine;
using Xunit;

// The start: scene 0 signs in and loads the record, Launch opens the island.
public class LaunchTests : EngineTest
{
	[Fact]
	public void NewPlayerLaunchesIntoIslandWithRecord_AndNextRunKeepsAccount()
	{
		Program.Launch();
		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		JsonElement start = JsonDocument.Parse(GSServerData.Json).RootElement.GetProperty("NewPlayer");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(save.NewPlayer);
		Assert.Equal(start.GetProperty("GoldAmount").GetInt32(), save.DecryptInt(save.GoldAmount));
		Assert.Equal(start.GetProperty("DiamondAmount").GetInt32(), save.DecryptInt(save.DiamondAmount));
		Assert.Equal(start.GetProperty("CurrentWave").GetInt32(), save.DecryptInt(save.CurrentWave));
		string player = save.PlayerID;
		Assert.False(string.IsNullOrEmpty(player));

		// The next run signs in with the kept PlayerPrefs: a new registration would bring a new PlayerID.
		Relaunch();
		Program.Launch();
		save = DatabaseController.Instance.GetSaveSystem;
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(player, save.PlayerID);

		// A client of another version takes the server's, once, and plays on with its record.
		PlayerPrefs.SetString("Version", "0.9");
		PlayerPrefs.Save();
		Relaunch();
		Program.Launch();
		save = DatabaseController.Instance.GetSaveSystem;
		Assert.Equal(JsonDocument.Parse(GSServerData.Json).RootElement.GetProperty("Version").GetString(), PlayerPrefs.GetString("Version"));
		Assert.Equal(player, save.PlayerID);
		Assert.Equal(1, save.DyMaxWorker);

		// Kept sign-in details that the server refuses bring back the sign-in buttons.
		PlayerPrefs.SetString("GSPassword", "another device");
		Relaunch();
		EngineHost.LoadScene(0);
		SceneKit.RunUntil(() => GameObject.Find("SocialButton") != null, "the sign-in buttons");

		// So does a registration that fails while the server is away; the next press signs up.
		GSServer.Reachable = false;
		SceneKit.Click(GameObject.Find("Button_Device"));
		EngineHost.Run(6f);
		GSServer.Reachable = true;
		SceneKit.RunUntil(() => GameObject.Find("SocialButton") != null, "the sign-in buttons again");
		SceneKit.Click(GameObject.Find("Button_Device"));
		SceneKit.RunUntil(() => GameObject.Find("LaunchButton") != null, "the Launch button");
	}
}
