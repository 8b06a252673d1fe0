using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Runs the battle. The on-screen battle button calls StartWave, which spawns the monsters of the
/// wave SaveSystem.CurrentWave points at; WaveEnd closes it, won or lost. It also holds the HUD
/// buttons that the other scripts switch on and off. Sits on the same GameObject as UITransitions.
/// </summary>
public class WaveSet : MonoBehaviour {

	public static WaveSet Instance;

	public enum _WaveSetButtons { PickTurretButton = 5 }

	/// <summary>
	/// One kind of monster in a wave: its prefab name in the "Monsters" pool and how many come.
	/// </summary>
	[System.Serializable]
	public class WaveMonster {
		public string MonsterName;
		public int Amount = 1;
	}

	/// <summary>
	/// A wave's monsters, spawned in list order; with EndsWithBoss the last one comes as the boss.
	/// </summary>
	[System.Serializable]
	public class Wave {
		public List<WaveMonster> Monsters = new List<WaveMonster>();
		public bool EndsWithBoss;
	}

	// The HUD buttons' colliders; each button's UISprite sits on the same GameObject.
	// Index 5 is PickTurretButton, index 8 the one that leaves edit mode.
	public BoxCollider[] OnScreenButtons;

	// CurrentWave is the number of the wave to play, from 1 (a new player's record): it picks
	// Waves[CurrentWave - 1], going round the list again once every wave has been won, and the
	// monsters' level is CurrentWave.
	public List<Wave> Waves = new List<Wave>();
	public Transform[] SpawnPoints;
	public float SpawnInterval = 1f;

	[HideInInspector]
	public bool WaveStarted;
	[HideInInspector]
	public ObscuredInt TotalMonster;
	[HideInInspector]
	public List<Transform> SpawnMonsterList = new List<Transform>();

	Coroutine Spawning;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Greys out every HUD button and turns its collider off, so it takes no taps.
	/// </summary>
	public void DisableOnScreenButtons(){
		foreach(BoxCollider button in OnScreenButtons){
			SetButton(button, false);
		}
	}

	/// <summary>
	/// Turns every HUD button back on, except the pick-turret button while no turret stands on
	/// the island (the rule TurretAI and BuildScript apply to it as well).
	/// </summary>
	public void EnableOnScreenButtons(){
		for(int i = 0; i < OnScreenButtons.Length; i++){
			if(i == (int)_WaveSetButtons.PickTurretButton && DatabaseController.Instance.GetSaveSystem.HoldTurret.Count <= 0){
				SetButton(OnScreenButtons[i], false);
			}
			else{
				SetButton(OnScreenButtons[i], true);
			}
		}
	}

	void SetButton(BoxCollider button, bool on){
		button.enabled = on;
		UISprite sprite = button.GetComponent<UISprite>();
		if(sprite != null){
			sprite.color = on ? Color.white : Color.grey;
		}
	}

	/// <summary>
	/// Called by the battle button: counts the wave's monsters, puts the turrets in play and the
	/// game in battle mode, then spawns the monsters one every SpawnInterval seconds.
	/// </summary>
	public void StartWave(){
		if(WaveStarted){
			return;
		}
		if(Waves.Count == 0 || SpawnPoints.Length == 0){
			Debug.LogError("WaveSet: no waves or no spawn points are set.");
			return;
		}
		// A fallen castle ignores hits and would turn the last kill into a lost wave, so no wave
		// starts until it has health again.
		if(DatabaseController.Instance.GetSaveSystem.DyMaxHealth <= 0){
			Debug.Log("WaveSet: the castle has no health left, the wave waits.");
			return;
		}

		int waveNumber = Mathf.Max(1, DatabaseController.Instance.GetSaveSystem.DecryptInt(DatabaseController.Instance.GetSaveSystem.CurrentWave));
		Wave wave = Waves[(waveNumber - 1) % Waves.Count];

		int count = 0;
		foreach(WaveMonster monster in wave.Monsters){
			count += monster.Amount;
		}
		if(count <= 0){
			Debug.LogError("WaveSet: wave " + waveNumber + " has no monsters.");
			return;
		}

		// The whole wave is counted before the first spawn, so the wave cannot end while monsters
		// are still to come.
		TotalMonster = count;
		SpawnMonsterList.Clear();
		WaveStarted = true;
		GUILogics.Instance.GameMode = GUILogics._GameMode.InBattleMode;

		foreach(GameObject turret in DatabaseController.Instance.GetSaveSystem.HoldTurret){
			if(turret != null){
				turret.GetComponent<TurretAI>().SetAsPlayMode();
			}
		}

		// The castle's hearts show its health against the health it starts the wave with.
		CastleScript.Instance.CacheHealth();
		Spawning = StartCoroutine(SpawnWave(wave, waveNumber, count));
	}

	IEnumerator SpawnWave(Wave wave, int level, int count){
		foreach(WaveMonster monster in wave.Monsters){
			for(int i = 0; i < monster.Amount; i++){
				count--;
				Transform point = SpawnPoints[Random.Range(0, SpawnPoints.Length)];
				Transform spawned = PoolManager.Pools["Monsters"].Spawn(monster.MonsterName, point.position, point.rotation);
				EnemiesAI enemy = spawned.GetComponent<EnemiesAI>();
				enemy.Level = level;
				if(wave.EndsWithBoss && count == 0){
					enemy.SetAsBoss();
				}
				SpawnMonsterList.Add(spawned);
				// Started on the monster itself, so its own StopAllCoroutines on death ends it.
				enemy.StartCoroutine(enemy.ResetSpawn());
				yield return new WaitForSeconds(SpawnInterval);
			}
		}
		Spawning = null;
	}

	/// <summary>
	/// Called when the last monster dies (EnemiesAI) and when the castle falls (CastleScript). With
	/// the castle standing the wave is won: CurrentWave moves on and the game is saved. Otherwise
	/// the monsters still about are cleared without rewards. Either way the battle mode ends.
	/// </summary>
	public void WaveEnd(){
		if(!WaveStarted){
			return;
		}
		WaveStarted = false;

		if(Spawning != null){
			StopCoroutine(Spawning);
			Spawning = null;
		}

		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		if(save.DyMaxHealth > 0){
			save.CurrentWave = save.EncryptInt(save.DecryptInt(save.CurrentWave) + 1);
		}
		else{
			foreach(Transform monster in new List<Transform>(SpawnMonsterList)){
				if(monster != null && monster.gameObject.activeInHierarchy){
					EnemiesAI enemy = monster.GetComponent<EnemiesAI>();
					if(enemy.State != EnemiesAI._State.Dead){
						enemy.PlayerLoseSetToDead();
					}
				}
			}
		}
		save.SaveAll();
		SpawnMonsterList.Clear();
		TotalMonster = 0;

		// A mounted player stays mounted; TurretAI picks idle mode on unmount once WaveStarted is off.
		if(GUILogics.Instance.GameMode == GUILogics._GameMode.InBattleMode){
			GUILogics.Instance.GameMode = GUILogics._GameMode.InIdleMode;
		}
	}
}
