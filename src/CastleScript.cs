/*
 * Tracks the castle's health through a Targetable hit delegate that Start registers. Each
 * "MonsterDamage" value is floored and subtracted from the saved DyMaxHealth. Every hit restarts
 * LifeTimer and spawns a particle. At zero, health is clamped, the hearts are hidden and the wave
 * ends; otherwise the meshes flash and the hearts update. CacheHealth should run first, because
 * hearts are measured against the amount it stores.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;
public class CastleScript : MonoBehaviour {
	public static CastleScript Instance;

	//Health Bar
	public Transform HeartParent;
	public Transform BrokeParent;
	public MeshRenderer[] MeshRend;

	public Material NormalMat;
	public Material HitMat;
	private bool BoolRecieveDamge;
	private int CacheHealthAmount;
	Targetable GetTargetable;
	void Awake(){
		Instance = this;
		GetTargetable = gameObject.GetComponent<Targetable>();
	}
	void Start () {
		GetTargetable.AddOnHitDelegate(OnHit);
	}
	void OnHit(EventInfoList infoList, Target target) {
		// A castle already at zero health ignores later hits.
		if(DatabaseController.Instance.GetSaveSystem.DyMaxHealth <= 0)
			return;

		foreach(EventInfo info in infoList) {
			switch(info.name) {
			case "MonsterDamage":
				ApplyDamage(info.value);
				break;
			default:
				break;
			}
		}
	}
	void ApplyDamage(float Damage) {
		// Flooring drops fractions, so 2.7 damage removes 2.
		DatabaseController.Instance.GetSaveSystem.DyMaxHealth -= Mathf.FloorToInt(Damage);
		ReciveDamage();
	}

	public void CacheHealth() {
		CacheHealthAmount = DatabaseController.Instance.GetSaveSystem.DyMaxHealth;
	}

	public void ReciveDamage() {
		GuiLabels.Instance.LifeTimer.StartTime ();
		PoolManager.Pools["Particles"].Spawn("TurretHit", transform.position, Quaternion.identity);

		if(DatabaseController.Instance.GetSaveSystem.DyMaxHealth <= 0) {
			// Clamps health that overshot below zero.
			DatabaseController.Instance.GetSaveSystem.DyMaxHealth = 0;
			HideHearts();
			WaveSet.Instance.WaveEnd();
		}
		else
		if(BoolRecieveDamge == false) {
			StartCoroutine(ApplyHit());
		}
	}
	
	IEnumerator ApplyHit() {	
		BoolRecieveDamge = true;
		CameraEffectsAI.Instance.ShakeCam();
		// Five cycles switch between HitMat and NormalMat, one frame each.
		for(int i = 0; i < 5; i++) {
			foreach(MeshRenderer mesh in MeshRend) {
				mesh.material = HitMat;
			}
			yield return new WaitForEndOfFrame();
			foreach(MeshRenderer mesh in MeshRend) {
				mesh.material = NormalMat;
			}
			yield return new WaitForEndOfFrame();
		}
		foreach(MeshRenderer mesh in MeshRend) {
			mesh.material = NormalMat;
		}
		HideHearts();
		BoolRecieveDamge = false;
	}

	void HideHearts() {
		// Only entries 1 to 10 are heart icons, so MeshRend needs at least 11 elements. Heart i stands
		// for the i-th tenth, from the top, of the health CacheHealth took: it hides once the health is
		// below that tenth, so 7 of 10 health leaves 7 hearts.
		for(int i = 1; i < 11; i++){
			if(DatabaseController.Instance.GetSaveSystem.DyMaxHealth * 10 < CacheHealthAmount * (11 - i)) {
				MeshRend[i].gameObject.SetActive(false);
			}
		}
	}
}
