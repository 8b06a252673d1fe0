using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

// The battle: a wave from the battle button to won or lost, the turret pop-up's upgrade and pack, and the mounted turret.
public class BattleTests : EngineTest
{
	const string GunEast = "0|TurretGun|Turret|0|0|4|1|0", GunWest = "1|TurretGun|Turret|0|0|-4|1|0";

	// The island with these turret records at this wave, as the next run rebuilds it from the saved record.
	static SaveSystem Island(int wave, params string[] turrets)
	{
		Program.Launch();
		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		save.TurretString.AddRange(turrets);
		save.CurrentWave = wave;
		save.SaveAll();
		EngineHost.Run(1f);
		EngineHost.Reset();
		Program.RegisterScenes();
		Program.Launch();
		EngineHost.Frame(); // the rebuilt turrets start
		Random.InitState(1);
		return DatabaseController.Instance.GetSaveSystem;
	}

	static TurretAI Turret(SaveSystem save, int index) { return save.HoldTurret[index].GetComponent<TurretAI>(); }

	static void Battle() { SceneKit.Click(GameObject.Find("Button_Battle")); }

	static void Tap(Transform t)
	{
		EasyTouch.RaiseSimpleTap(GamePlayLogic.Instance.GameCamera.WorldToScreenPoint(t.position));
		EngineHost.Run(0.6f);
	}

	static void Mount(TurretAI turret)
	{
		Tap(turret.transform);
		MountSender mount = Object.FindObjectOfType<MountSender>();
		Assert.Same(turret, mount.SetTurret);
		SceneKit.Click(mount.gameObject);
		EngineHost.Run(1.6f);
	}

	static void WaveEnd() { SceneKit.RunUntil(() => !WaveSet.Instance.WaveStarted, "the wave's end", 5000); }

	static List<EnemiesAI> Monsters() { return WaveSet.Instance.SpawnMonsterList.Select(m => m.GetComponent<EnemiesAI>()).ToList(); }

	static TurretPopup Popup() { return GUILogics.Instance.TurretInfoPanel.GetComponent<TurretPopup>(); }

	[Fact]
	public void WaveWonByTwoGunTurrets_CreditsKillsGoldXpAndSavesNextWave()
	{
		SaveSystem save = Island(1, GunEast, GunWest);
		Battle();
		Assert.Equal(GUILogics._GameMode.InBattleMode, GUILogics.Instance.GameMode);
		Assert.Equal(3, (int)WaveSet.Instance.TotalMonster);
		EngineHost.Run(1.5f);
		Assert.All(Monsters(), m => Assert.Equal(20f, m.FullHealth)); // wave 1 is level 1: BaseHP x 1

		WaveEnd();
		EngineHost.Run(0.5f);
		Assert.InRange((int)save.DyMaxHealth, 1, 9);
		Assert.Equal((int)save.DyMaxHealth, CastleScript.Instance.MeshRend.Skip(1).Count(h => h.gameObject.activeSelf)); // a heart a tenth
		Assert.Equal(3, Turret(save, 0).CurrentKill + Turret(save, 1).CurrentKill);
		Assert.Equal(200 + 3 * 5, (int)save.GoldAmount); // GoldAmount x level
		Assert.Equal(3 * 3 * 2, (int)save.XP);            // Exp x level x 2
		Assert.Equal(GUILogics._GameMode.InIdleMode, GUILogics.Instance.GameMode);

		Relaunch();
		Program.Launch();
		save = DatabaseController.Instance.GetSaveSystem;
		Assert.Equal(2, save.DecryptInt(save.CurrentWave));
		Assert.Contains(save.TurretString, s => s.StartsWith("0|TurretGun|Turret|0|"));
	}

	[Fact]
	public void CastleFalls_WaveLostMonstersClearedAndNoWaveUntilHealed()
	{
		SaveSystem save = Island(1);
		Battle();
		WaveEnd();
		Assert.Equal(0, (int)save.DyMaxHealth);
		Assert.DoesNotContain(CastleScript.Instance.MeshRend.Skip(1), h => h.gameObject.activeSelf);
		Assert.Equal(1, save.DecryptInt(save.CurrentWave));
		Assert.Equal(200, (int)save.GoldAmount);
		EngineHost.Run(0.5f);
		Assert.Empty(Object.FindObjectsOfType<EnemiesAI>());

		// The loss is saved: the next run is still at life 0.
		Relaunch();
		Program.Launch();
		Assert.Equal(0, (int)DatabaseController.Instance.GetSaveSystem.DyMaxHealth);
		Battle();
		Assert.False(WaveSet.Instance.WaveStarted);
	}

	[Fact]
	public void DownedTurretRevivesAfterItsTimerAndHeals()
	{
		SaveSystem save = Island(1, "0|TurretGun|Turret|0|0|-12|1|-12");
		TurretAI gun = Turret(save, 0);
		gun.Health = 1; // out on the monsters' way, one hit from going down
		Battle();
		SceneKit.RunUntil(() => gun.isDisabled, "the turret going down");
		Assert.Equal(IslandPrefabs.BuildingLayer, gun.gameObject.layer);
		Assert.NotNull(Object.FindObjectOfType<DisableTimer>());
		SceneKit.RunUntil(() => !gun.isDisabled, "the revive", 2000);
		Assert.Equal(10, gun.Health);
		Assert.Equal(IslandPrefabs.TurretLayer, gun.gameObject.layer);
		SceneKit.RunUntil(() => gun.Health > 10, "the heal", 1000);
		Assert.Equal(15, gun.Health); // 5 + LightAttribute a tick
	}

	// Each turret fires its own Damage with the player's abilities: a sure critical (x1), Water 10 (x WaterDefence 0.5) and a sure slow.
	[Fact]
	public void HitsAddDamageElementAndCritical_PerTurret_AndSlow()
	{
		SaveSystem save = Island(2, GunEast, "1|TurretTesla|Turret|0|0|-4|1|0");
		save.PlayerAbilityInfo.Add(new EventInfo { name = "Critical", value = 100, duration = 1 });
		save.PlayerAbilityInfo.Add(new EventInfo { name = "Water", value = 10 });
		save.PlayerAbilityInfo.Add(new EventInfo { name = "Slow", value = 100, duration = 3 });
		TurretAI gun = Turret(save, 0), tesla = Turret(save, 1);
		gun.UpdateEventInfo();
		tesla.UpdateEventInfo();
		Battle();
		var hits = new List<KeyValuePair<TurretAI, float>>();
		var hp = new Dictionary<EnemiesAI, float>();
		SceneKit.RunUntil(() =>
		{
			foreach (EnemiesAI m in Monsters())
			{
				float before;
				if (hp.TryGetValue(m, out before) && m.BaseHP < before)
				{
					hits.Add(new KeyValuePair<TurretAI, float>(m.ShooterAI, before - m.BaseHP));
					if (m.BaseHP > 0) Assert.Equal(m.isFlyingType ? 2f : 1.5f, m.speed);
				}
				hp[m] = m.BaseHP;
			}
			return hits.Any(h => h.Key == gun) && hits.Any(h => h.Key == tesla);
		}, "hits from both turrets");
		Assert.All(hits, h => Assert.Equal(h.Key == gun ? (5 + 5) * 2 : (12 + 5) * 2, h.Value));
		Assert.Equal(3, save.PlayerAbilityInfo.Count);
	}

	[Fact]
	public void TurretPopupUpgradesBehindTimer_ThenPacksIntoInventory()
	{
		SaveSystem save = Island(1, "0|TurretGun|Turret|0|5|4|1|0");
		Tap(save.HoldTurret[0].transform);
		Assert.Equal("TurretGun", Popup().TurretName.text);
		Assert.Equal("150", Popup().KillLabel.text); // 5 of 5 kills: the label shows the cost, 1 minute x 150 gold
		Assert.DoesNotContain(Popup().StarLevel, s => s.activeSelf);

		SceneKit.Click(Popup().UpgradeButton.gameObject);
		Assert.Equal(50, (int)save.GoldAmount);
		Assert.Equal(0, save.DyMaxWorker);
		Assert.Empty(save.HoldTurret);
		Assert.Single(save.FakeTurretString);

		// The upgrade is saved when it starts, and the upgraded turret in the placeholder's stead when it ends.
		EngineHost.Run(1f);
		Relaunch();
		Program.Launch();
		save = DatabaseController.Instance.GetSaveSystem;
		Assert.Equal(50, (int)save.GoldAmount);
		Assert.Empty(save.HoldTurret);
		Assert.Single(save.FakeTurretString);
		int xp = save.XP;
		EngineHost.Run(62f);
		Assert.Empty(save.FakeTurretString);
		Assert.Equal(1, save.DyMaxWorker);
		Assert.Equal(xp + 30, (int)save.XP); // half the minute's work, resumed or not
		Relaunch();
		Program.Launch();
		save = DatabaseController.Instance.GetSaveSystem;
		Assert.Empty(save.FakeTurretString); // the build does not run again
		EngineHost.Frame();
		Assert.Equal(1, save.DyMaxWorker);
		TurretAI turret = Turret(save, 0);
		Assert.Equal(1, turret.TurretLevel);
		Assert.Equal(new[] { "0|TurretGun|Turret|1|0|4|1|0" }, save.TurretString);

		Tap(turret.transform);
		Assert.Equal("0/10", Popup().KillLabel.text);
		Assert.Single(Popup().StarLevel, s => s.activeSelf);
		Assert.False(Popup().UpgradeButton.GetComponent<BoxCollider>().enabled);

		SceneKit.Click(Popup().PackedButton.gameObject);
		Assert.Empty(save.HoldTurret);
		Assert.Empty(save.TurretString);
		Assert.Equal(new[] { "0|TurretGun|Turret|1|0|4|1|0" }, save.InventoryItem);
		InventoryInfo slot = Inventory.Instance.MaterialSlots[0];
		Assert.Equal(InventoryInfo._SlotType.Turret, slot.SlotType);
		Assert.Equal("TurretGun", slot.SlotArt);
		Assert.Equal(0, save.DyPopCap);
	}

	[Fact]
	public void UpgradeNeedsTheKillsTheGoldAndAWorker()
	{
		SaveSystem save = Island(1, "0|TurretGun|Turret|0|3|4|1|0", "1|TurretGun|Turret|10|0|-4|1|0");
		Tap(save.HoldTurret[1].transform);
		Assert.Equal(Vector3.zero, Popup().UpgradeButton.transform.localScale); // the max level: no upgrade button
		EngineHost.Run(5f); // the pop-up goes back to the pool, to show the next turret
		Tap(save.HoldTurret[0].transform);
		Assert.Equal("3/5", Popup().KillLabel.text);
		Assert.False(Popup().UpgradeButton.GetComponent<BoxCollider>().enabled);
		Assert.Equal(Vector3.one, Popup().UpgradeButton.transform.localScale);
		Assert.Equal(Vector3.zero, Popup().MaxSprite.transform.localScale);

		Turret(save, 0).AddToCurrentKill(2);
		save.GoldAmount = 100;
		Tap(save.HoldTurret[0].transform);
		SceneKit.Click(Popup().UpgradeButton.gameObject);
		save.GoldAmount = 200;
		save.DyMaxWorker = 0;
		Tap(save.HoldTurret[0].transform);
		SceneKit.Click(Popup().UpgradeButton.gameObject);
		Assert.Empty(save.FakeTurretString);
		Assert.Equal(2, save.HoldTurret.Count);
		Assert.Equal(200, (int)save.GoldAmount);
	}

	// Turns the mounted turret's head toward the target as the mouse look does: a drag with the mouse moved sideways.
	static void Aim(TurretAI turret, Transform target)
	{
		Transform head = turret.CameraMount.parent.parent;
		Vector3 to = target.position - head.position;
		Input.SetAxis("Mouse X", Mathf.DeltaAngle(head.localEulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg) / 15f);
		EasyTouch.RaiseDrag(new Vector2(Screen.width / 2f, Screen.height / 2f), Vector2.zero);
		Input.SetAxis("Mouse X", 0);
	}

	static void Press(float seconds)
	{
		Input.SetMouseButton(0, true);
		EngineHost.Run(seconds);
		Input.SetMouseButton(0, false);
		EngineHost.Frame();
	}

	static void MasterShot(SaveSystem save)
	{
		Press(10f); // 1.5 s to start charging, 400 fixed steps to charge
		EngineHost.Run(0.5f);
		Assert.Equal(0, save.MasterShotAmmo); // a volley a clip
		Assert.All(GuiLabels.Instance.AmmoClip, c => Assert.Equal(Color.black, c.GetComponent<UISprite>().color));
		EngineHost.Run(3f);
		Assert.Equal(4, save.MasterShotAmmo);
		Assert.All(GuiLabels.Instance.AmmoClip, c => Assert.Equal(Color.white, c.GetComponent<UISprite>().color));
	}

	[Fact]
	public void MountedTurret_ClickFires_MasterShotSpendsClipsThatReload_UnmountGivesBack()
	{
		SaveSystem save = Island(1, GunEast, GunWest);
		Battle();
		TurretAI gun = Turret(save, 0);
		Camera cam = GamePlayLogic.Instance.GameCamera;
		Transform rig = cam.transform.parent;
		Mount(gun);
		Assert.Equal(GUILogics._GameMode.InMountTurret, GUILogics.Instance.GameMode);
		Assert.Same(gun.CameraMount, cam.transform.parent);
		Assert.Equal(SceneKit.UILayer, GameObject.Find("Button_Unmount").layer);

		EnemiesAI target = Monsters().First(m => m.GetTargetable.isTargetable);
		float hp = target.BaseHP;
		Aim(gun, target.transform);
		Press(0.02f);
		Assert.Equal(hp - 5, target.BaseHP);
		Assert.Same(gun, target.ShooterAI);
		// The hit shows the monster's life bar for 5 s at any frame rate: at 200 frames a second it is still up after 2 s.
		GameObject bar = Object.FindObjectsOfType<UIFollowTarget>().First(f => f.target == target.LifeBarPoition).transform.GetChild(0).gameObject;
		EngineHost.Run(2f, 0.005f);
		Assert.Equal(hp - 5, target.BaseHP);
		Assert.True(bar.activeSelf);

		MasterShot(save);
		MasterShot(save); // the clips reload for the next one

		SceneKit.Click(GameObject.Find("Button_Unmount"));
		EngineHost.Run(1.6f);
		Assert.Same(rig, cam.transform.parent);
		Assert.Null(save.HoldTurretAI);
		Assert.Equal(IslandScene.HiddenUILayer, GameObject.Find("Button_Unmount").layer);
		Assert.Equal(WaveSet.Instance.WaveStarted ? GUILogics._GameMode.InBattleMode : GUILogics._GameMode.InIdleMode, GUILogics.Instance.GameMode);
	}

	[Fact]
	public void UnmountedTurretTurnsToItsTargetsAndFiresAgain()
	{
		SaveSystem save = Island(1, GunEast, GunWest);
		Battle();
		TurretAI gun = Turret(save, 0);
		Mount(gun);
		SceneKit.Click(GameObject.Find("Button_Unmount"));
		SceneKit.RunUntil(() => gun.CurrentKill > 0, "a kill by the unmounted turret");
	}
}
