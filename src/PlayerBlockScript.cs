/*
 * Manages one placeable block on the level grid. When spawned from the "BlockMaps" pool, it
 * records itself in the save data, marks its grid cell occupied and refreshes the pathfinding
 * graph over its collider; on despawn it undoes all three. Monster hits come in through the
 * Targetable hit delegate to OnHit, which feeds ApplyDamage until HP drops to zero and the block
 * is despawned. In edit mode a double tap returns the block to the inventory through
 * BlockCollectRecieve and then saves. When the loaded level index is 2, SetAsVisit turns off all
 * of this bookkeeping and input.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using DG.Tweening;
using Pathfinding;

public class PlayerBlockScript : MonoBehaviour
{
	private Transform thisTransform;
	private GameObject thisGameObject;
	private Transform GetChild;
	public float HP = 1;
	private Targetable GetTargetable;

	public string SpriteImageName;
	public string DamageParticle;
	public string DamageSound;

	private Vector3 StoredPosition;
	private float SpawnHP;
	public bool SetAsVisit;

	void Awake(){
		// Awake runs before OnEnable and Start, so SetAsVisit is decided before either of them
		// checks it.
		if (Application.loadedLevel == 2) {
			SetAsVisit = true;
		}else{
			SetAsVisit = false;
		}
		thisTransform = transform;
		thisGameObject = gameObject;
		GetTargetable = GetComponent<Targetable> ();
		SpawnHP = HP;


	}

	void Start ()
	{
		if (!SetAsVisit) {
			GetTargetable.AddOnHitDelegate (OnHit);

		}
	}

	void OnEnable ()
	{
		if (!SetAsVisit) {
			EasyTouch.On_DoubleTap += On_DoubleTap;
		}
	}

	void OnSpawned ()
	{
		// A block destroyed and spawned again from the pool starts with its full HP.
		HP = SpawnHP;
		if (!SetAsVisit) {
			// The save key is the sprite name and the position's text form joined by "|"; the
			// Contains check keeps a single entry per key when the block is spawned again at the
			// same spot.
			if (!DatabaseController.Instance.GetSaveSystem.PlaceBlock.Contains (SpriteImageName + "|" + thisTransform.position.ToString ())) {
				DatabaseController.Instance.GetSaveSystem.PlaceBlock.Add (SpriteImageName + "|" + thisTransform.position.ToString ());
			
			}

			// Grid occupancy and the save entry are removed by this stored spawn position, not the
			// live transform, which a damage shake can offset.
			StoredPosition = thisTransform.position;


			GUILogics.Instance.GetGridData.AddOccupiedPosition (StoredPosition);
			Bounds b = gameObject.GetComponent<BoxCollider> ().bounds;
			// Rebuilding the pathfinding graph over the collider bounds lets paths route around
			// the new block.
			GraphUpdateObject guo = new GraphUpdateObject (b);
			GamePlayLogic.Instance.GetPath.UpdateGraphs (guo, 0f);
			GetTargetable.AddOnHitDelegate (OnHit);


			// Both achievements count saved block entries: the first is shown once 50 entries
			// exist, the second at 300, and each is skipped once it is in EarnedAchievement.
			if (!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains ("The Landscaper")) {
				if (DatabaseController.Instance.GetSaveSystem.PlaceBlock.Count >= 50) {
					AchievementManager.Instance.DisplayAchievement ("The Landscaper");
				}
			}

			if (!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains ("The Artisan")) {
				if (DatabaseController.Instance.GetSaveSystem.PlaceBlock.Count >= 300) {
					AchievementManager.Instance.DisplayAchievement ("The Artisan");
				}
			}
		}
	}

	void OnDespawned ()
	{
		if (!SetAsVisit) {
			// This key must match the one built in OnSpawned.
			if (DatabaseController.Instance.GetSaveSystem.PlaceBlock.Contains (SpriteImageName + "|" + StoredPosition.ToString ())) {
				DatabaseController.Instance.GetSaveSystem.PlaceBlock.Remove (SpriteImageName + "|" + StoredPosition.ToString ());
			}

			GUILogics.Instance.GetGridData.RemoveOccupiedPosition (StoredPosition);
			GetTargetable.RemoveOnHitDelegate (OnHit);
			Bounds b = gameObject.GetComponent<BoxCollider> ().bounds;
			GraphUpdateObject guo = new GraphUpdateObject (b);
			GamePlayLogic.Instance.GetPath.UpdateGraphs (guo, 0f);				
		}
	}

	void OnDisable ()
	{
		if (!SetAsVisit) {
			EasyTouch.On_DoubleTap -= On_DoubleTap;
		}
	}

	/// <summary>
	/// Every double tap reaches this handler, but it acts only when the picked object is this
	/// block, the database has finished loading and the game is in edit mode; it saves only when
	/// collection succeeds.
	/// </summary>
	public void On_DoubleTap (Gesture gesture)
	{
		if (gesture.pickedObject == thisGameObject) {
			if (DatabaseController.FullyLoaded) {
				if (GUILogics.Instance.GameMode == GUILogics._GameMode.InEditMode) {					
					if (BlockCollectRecieve ()) {
						DatabaseController.Instance.GetSaveSystem.SaveAll ();
					}
				}
			}
		}
	}


	public bool BlockCollectRecieve ()
	{
		//Check If got something building ontop
		RaycastHit hit;
		// Does the ray intersect with other bounding box
		Vector3 fwd = thisTransform.TransformDirection (Vector3.up * 2);
		// Anything on layer 10 within 2 units above the block stops collection, and false is
		// returned with nothing changed.
		if (Physics.Raycast (thisTransform.position, fwd, out hit, 2) && hit.transform.gameObject.layer == 10) {
			Debug.Log ("Tower On Top");
			return false;
		} else {
			// The block goes back as one Wall-slot item; if the inventory has no room, the block
			// stays placed and false is returned.
			bool GotSpace = Inventory.Instance.SendToEquip (SpriteImageName, 1, InventoryInfo._SlotType.Wall, null, false);
			if (GotSpace) {

				//Update tile vector
				Bounds b = gameObject.GetComponent<BoxCollider> ().bounds;
				GraphUpdateObject guo = new GraphUpdateObject (b);
				AstarPath.active.UpdateGraphs (guo, 0f);

				GUILogics.Instance.GetGridData.RemoveOccupiedPosition (StoredPosition);
				PathologicalGames.PoolManager.Pools ["Particles"].Spawn ("BoxEffect", thisTransform.position, Quaternion.identity);

				// The 0.1 second delayed despawn then runs OnDespawned, which removes the save
				// entry and refreshes the graph.
				PoolManager.Pools ["BlockMaps"].Despawn (thisTransform, 0.1f);
				return true;
			} else {
				return false;
			}
		}
	}

	void GraphUpdate ()
	{
		Bounds b = gameObject.GetComponent<BoxCollider> ().bounds;
		GraphUpdateObject guo = new GraphUpdateObject (b);
		GamePlayLogic.Instance.GetPath.UpdateGraphs (guo);
	}

	/// <summary>
	/// With HP 1 and hits of 0.4, HP goes 0.6, then 0.2 with a shake each time, and the third hit
	/// takes it to -0.2 and despawns the block.
	/// </summary>
	public void ApplyDamage (float Amount)
	{
		Debug.Log ("Reach Apply damage");

		HP -= Amount;

		if (HP <= 0) {

			// Only a block that is still active in the hierarchy is cleared and despawned;
			// otherwise HP is just left at or below zero.
			if (thisGameObject.activeInHierarchy) {
				// The graph refresh is registered with AstarPath to run at its next safe update
				// point instead of immediately.
				AstarPath.RegisterSafeUpdate (GraphUpdate);
				GUILogics.Instance.GetGridData.RemoveOccupiedPosition (StoredPosition);
				PathologicalGames.PoolManager.Pools ["Particles"].Spawn ("BoxEffect", thisTransform.position, Quaternion.identity);
				PoolManager.Pools ["BlockMaps"].Despawn (thisTransform);

			}
		} else {

			PathologicalGames.PoolManager.Pools ["Particles"].Spawn (DamageParticle, thisTransform.position, Quaternion.identity);
			// Completing any running tween first makes each hit start a fresh shake instead of
			// stacking shakes.
			thisTransform.DOComplete (false);
			thisTransform.DOShakePosition (0.2f, 0.2f, 20, 20f, false);
		}

	}

	private void OnHit (EventInfoList infoList, Target target)
	{

		// Hits are ignored once HP is at or below zero, or while the saved DyMaxHealth is at or
		// below zero; otherwise each "MonsterDamage" event applies its value in list order, and
		// other events are ignored.
		if (HP <= 0) {
			return;
		}

		if (DatabaseController.Instance.GetSaveSystem.DyMaxHealth <= 0) {
			return;
		}

		foreach (EventInfo info in infoList) {
			switch (info.name) {
			case "MonsterDamage":
				ApplyDamage (info.value);
				Debug.Log ("ApplyDamage");
				break;
			}
		}
	}
}
