/*
 * Runs one placed turret: it builds the damage and ability entries its fire controllers carry,
 * animates recoil and idle looking, and responds to touch gestures for selecting it, dragging it
 * on the grid in edit mode, and mounting it for manual fire. Awake caches components, the base
 * range and the base fire interval. Start subscribes the touch handlers, and the pool spawn and
 * despawn callbacks add or remove the turret from the attackable list and the occupied grid cells.
 * The turret's saved form is a pipe-delimited string in the save system's TurretString list, which
 * is rewritten after kills and moves. While HoldTurretAI points at this instance, Update handles
 * manual and charged shots, and damage can disable the turret until Revive and regeneration bring
 * it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Pathfinding;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;

public class TurretAI : MonoBehaviour
{
	public enum _CauseExtraDamage { None , Critical , Fire , Water , Wind , Earth , Light , Dark };
	/// <summary>
	/// RotateZ has no case in OnFireDelegate, so choosing it produces no recoil.
	/// </summary>
	public enum _BarralAxis { X , Y , Z , RotateY , RotateX , RotateZ};
	public int TurretID;
	public string IconString;
	public int PopRequired;
	/// <summary>
	/// Index into DamagePerLevel, UpgradeMinutes and KillTillNextLevel, so each of those arrays
	/// needs an entry for every level the turret reaches.
	/// </summary>
	public int TurretLevel;
	public int CurrentKill;
	/// <summary>
	/// Current hit points; the value at Start is cached in CacheHealth and serves as the
	/// regeneration ceiling.
	/// </summary>
	public int Health;

	public int IndexList;
	/// <summary>
	/// Seconds the mouse must stay held while mounted before a charged shot starts; Update puts it
	/// back to 1.5 whenever the button is up or a charge is running.
	/// </summary>
	public float ChargeTimer = 1.5f;
	/// <summary>
	/// Grows by 0.1 each fixed step during a charge; reaching 40 arms the shot.
	/// </summary>
	public float ChargingShotCounter;

	public int[] KillTillNextLevel;


	public Color DamageColor;
	/// <summary>
	/// True when the loaded scene index is 2; in that case the spawn and despawn callbacks skip all
	/// gameplay bookkeeping.
	/// </summary>
	public bool SetAsVisit;

	public bool hasABarrel = true;
	public GameObject BarrelJerk;
	/// <summary>
	/// For move axes this distance is subtracted from the position; for rotate axes it is written
	/// as the absolute Euler angle.
	/// </summary>
	public float JerkAmount = 0.3f;
	public _BarralAxis BarralAxis = _BarralAxis.Z;

	public bool isMountable = true;
	
	PathologicalGames.ConstraintBaseClass TurretLook;
	public _CauseExtraDamage CauseExtraDamage;
	public int[] UpgradeMinutes;
	public int[] DamagePerLevel;
	public int[] ExtraDamagePerLevel;
	public float[] DurationPerLevel;

	/// <summary>
	/// Every EventFireController on this object. Index 0 is treated as the primary: its interval is
	/// cached, its fire delegate drives recoil, and its info list is the one the others end up
	/// sharing.
	/// </summary>
	List<EventFireController> GetFireController = new List<EventFireController>();
	public Animator GetAnim;
	public bool Animate;
	public bool isDisabled;
	/// <summary>
	/// Countdown in seconds since the last hit; AddToHealth heals only once it reaches zero.
	/// </summary>
	float BeenAttacked = 5f;
	public Material NormalShader;
	public Material DisableShader;
	public Material HitShaer;
	public MeshRenderer[] MeshRen;

	public Transform RangeIndicator;
	public Transform CameraMount;

	[HideInInspector]
	public AreaTargetTracker GetTracker;
	Targetable GetTargetable;
	
	public string TurretString;
	
	float Height;
	/// <summary>
	/// Set after the first CreateEventInfo so a respawn from the pool does not rebuild the entries.
	/// </summary>
	bool EventCreate;
	
	Transform thisTransform;
	GameObject thisGameObject;
	/// <summary>
	/// Tracker range captured in Awake; HeightCheck always adds its bonus to this value, never to
	/// the current range.
	/// </summary>
	Vector3 CacheRange;
	Area AreaScript;
	GameObject AreaObject;
	Transform CameraViewObject;
	TurretPopup GetPopup;
	MountSender GetMountSender;
	GameObject HoldGameCamera;

	Transform TempParticles;
	/// <summary>
	/// Collider bounds captured at touch start, so the graph update on release also refreshes the
	/// cell the turret left.
	/// </summary>
	GraphUpdateObject OldGeo;
	Transform FakeObject;

	int CacheHealth;
	/// <summary>
	/// The primary controller's fire interval at Awake; rate-of-fire bonuses are computed from it
	/// and ClearEventInfo restores it.
	/// </summary>
	float CacheROF;
	
	/// <summary>
	/// Gives the enum member's name as text for each of the eight members.
	/// </summary>
	string DamageString(){
		string holdString = string.Empty;
		
		switch (CauseExtraDamage) {
			case _CauseExtraDamage.None: holdString = "None";
					break;
			case _CauseExtraDamage.Critical: holdString = "Critical";
					break;
			case _CauseExtraDamage.Dark: holdString = "Dark";
					break;
			case _CauseExtraDamage.Earth: holdString = "Earth";
					break;
			case _CauseExtraDamage.Fire: holdString = "Fire";
					break;
			case _CauseExtraDamage.Light: holdString = "Light";
					break;
			case _CauseExtraDamage.Water: holdString = "Water";
					break;
			case _CauseExtraDamage.Wind: holdString = "Wind";
					break;
		}
		return holdString;
	}
	
	/// <summary>
	/// Step order matters: the tracker must be fetched before its range is cached and copied to the
	/// indicator scale. The recoil delegate is attached to the primary controller only, so recoil
	/// runs once per primary shot.
	/// </summary>
	void Awake(){
		
		if(Application.loadedLevel == 2){
			SetAsVisit = true;
		}
		else{
			SetAsVisit = false;
		}
		
		thisTransform = transform;
		thisGameObject = gameObject;
		
		if(GetAnim == null){
			GetAnim = GetComponent<Animator>();
		}
		
		GetTracker = GetComponent<AreaTargetTracker>();
		GetTargetable = GetComponent<Targetable>();
		CacheRange = GetTracker.range;
		
		foreach(EventFireController FC in thisGameObject.GetComponents(typeof(EventFireController))){
			GetFireController.Add(FC);
		}
		
		CameraViewObject = CameraMount.parent;
		RangeIndicator.localScale = GetTracker.range;
		AreaScript = GetTracker.area;
		AreaObject = GetTracker.area.gameObject;
		GetFireController[0].AddOnFireDelegate(OnFireDelegate);
		TurretLook = GetComponent<SetConstraintTarget>().unityConstraint;
		
		CacheROF = GetFireController[0].interval;
	}
	
	/// <summary>
	/// Health is cached only here, after inspector values apply, so later changes to Health do not
	/// move the regeneration ceiling. The kill check shows the level-up effect at once if the
	/// loaded kill count already meets the threshold.
	/// </summary>
	void Start()
	{
		RegisterDelegates();
		CacheHealth = Health;
		CheckKillForUpgrade();
	}
	
	/// <summary>
	/// Clears first, which also restores every controller's base interval. With a RateOfFire of 0.2
	/// and a CacheROF of 1.0, the interval becomes 1.0 - 0.2 = 0.8; a RateOfFire equal to 1 leaves
	/// it at CacheROF. Both branches finish by writing the Damage entry for the current level.
	/// </summary>
	public void CreateEventInfo(){
		
		ClearEventInfo();
		
		if(DatabaseController.Instance.GetSaveSystem.PlayerAbilityInfo.Count > 0){
			foreach(EventFireController FC in GetFireController){
				// Each turret gets its own copy of the player's abilities, so the Damage entry added
				// below and a later clear leave PlayerAbilityInfo and the other turrets alone.
				FC.eventInfoList = AbilityCopy();
				if(DatabaseController.Instance.GetSaveSystem.RateOfFire != 1){
					FC.interval = CacheROF - (CacheROF * DatabaseController.Instance.GetSaveSystem.RateOfFire);
				}
			}
			// The overload swaps any existing Damage entry in the primary's list and then points
			// every controller at that one list, so the per-controller copies do not survive this
			// call.
			CreateEventInfo("Damage", DamagePerLevel[TurretLevel], 0);
		}
		else{
			CreateEventInfo("Damage", DamagePerLevel[TurretLevel], 0);
		}
		EventCreate = true;
	}
	
	/// <summary>
	/// Walks the primary's list and floats a label for each known ability name. It waits half a
	/// second after every entry, including entries with no label such as Damage.
	/// </summary>
	IEnumerator EventInfoView(){
		
		foreach (EventInfo info in GetFireController[0].eventInfoList){
			
			if(info.name == "Burn"){
				DamageTargetText("[FF0000]Acquired! Burn[-]", true, 1f, thisTransform);
			}
			if(info.name == "Slow"){
				DamageTargetText("[c6ecfc]Acquired! Slow[-]", true, 1f, thisTransform);
			}
			if(info.name == "Freeze"){
				DamageTargetText("[c0fff4]Acquired! Freeze[-]", true, 1f, thisTransform);
			}
			if(info.name == "Critical"){
				DamageTargetText("[71fc07]Acquired! Critical[-]", true, 1f, thisTransform);
			}
			if(info.name == "FireExplode"){
				DamageTargetText("[FF0000]Acquired! Explode[-]", true, 1f, thisTransform);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Unlike CreateEventInfo this does not clear first, so with no player abilities the existing
	/// list is kept and only its Damage value is replaced for the new level.
	/// </summary>
	public void UpdateEventInfo(){
		
		if(DatabaseController.Instance.GetSaveSystem.PlayerAbilityInfo.Count > 0){
			foreach(EventFireController FC in GetFireController){
				FC.eventInfoList = AbilityCopy();
				if(DatabaseController.Instance.GetSaveSystem.RateOfFire != 1){
					FC.interval = CacheROF - (CacheROF * DatabaseController.Instance.GetSaveSystem.RateOfFire);
				}
			}
		}
		
		CreateEventInfo("Damage", DamagePerLevel[TurretLevel], 0);
		
		StartCoroutine(EventInfoView());
	}
	
	/// <summary>
	/// Builds a new list holding the player's ability entries in the same order, leaving
	/// PlayerAbilityInfo itself untouched.
	/// </summary>
	EventInfoList AbilityCopy(){
		EventInfoList copy = new EventInfoList();
		foreach(EventInfo info in DatabaseController.Instance.GetSaveSystem.PlayerAbilityInfo){
			copy.Add(info);
		}
		return copy;
	}
	
	/// <summary>
	/// Empties each controller's list and puts its interval back to the base value cached in Awake.
	/// </summary>
	public void ClearEventInfo(){
		
		foreach(EventFireController FC in GetFireController){
			FC.eventInfoList.Clear();
			FC.interval = CacheROF;
		}
	}

	/// <summary>
	/// Assigns the shooter on the prefab referenced by the primary controller rather than on a
	/// spawned projectile.
	/// </summary>
	void OnPreFireDelegate(TargetList target) {
		GetFireController[0].eventTriggerPrefab.GetComponent<ProjectileFlight>().ShooterAI = this;
	}

	/// <summary>
	/// Recoil tween: the barrel moves out over 0.05 s, and a second tween returns it to the stored
	/// value after a 0.06 s delay. With z at 1.0 and JerkAmount 0.3, the barrel goes to 0.7 and
	/// then back to 1.0.
	/// </summary>
	void OnFireDelegate(TargetList target) {
		if(hasABarrel){
			switch (BarralAxis) {
				case _BarralAxis.Z:{
					// The start value is read before the first tween so the return tween targets
					// the rest position, not a value caught mid-motion.
					float StorePos = BarrelJerk.transform.localPosition.z;
					BarrelJerk.transform.DOLocalMoveZ(BarrelJerk.transform.localPosition.z - JerkAmount,0.05f);
					BarrelJerk.transform.DOLocalMoveZ(StorePos,0.05f).SetDelay(0.06f);
					break;
				}
				case _BarralAxis.Y:{
					float StorePos = BarrelJerk.transform.localPosition.y;
					BarrelJerk.transform.DOLocalMoveY(BarrelJerk.transform.localPosition.y - JerkAmount,0.05f);
					BarrelJerk.transform.DOLocalMoveY(StorePos,0.05f).SetDelay(0.06f);
					break;
				}
				case _BarralAxis.X:{
					float StorePos = BarrelJerk.transform.localPosition.x;
					BarrelJerk.transform.DOLocalMoveX(BarrelJerk.transform.localPosition.x - JerkAmount,0.05f);
					BarrelJerk.transform.DOLocalMoveX(StorePos,0.05f).SetDelay(0.06f);
					break;
				}
				case _BarralAxis.RotateY:{
					Vector3 StorePos = BarrelJerk.transform.localEulerAngles;
					// Only the Y angle changes, and it is set to JerkAmount itself rather than
					// offset from the current angle.
					BarrelJerk.transform.DOLocalRotate(new Vector3(BarrelJerk.transform.localEulerAngles.x,JerkAmount, BarrelJerk.transform.localEulerAngles.z),0.05f);
					BarrelJerk.transform.DOLocalRotate(StorePos,0.05f).SetDelay(0.06f);
					break;
				}
				case _BarralAxis.RotateX:{
					Vector3 StorePos = BarrelJerk.transform.localEulerAngles;
					BarrelJerk.transform.DOLocalRotate(new Vector3(JerkAmount, BarrelJerk.transform.localEulerAngles.y, BarrelJerk.transform.localEulerAngles.z),0.05f);
					BarrelJerk.transform.DOLocalRotate(StorePos,0.05f).SetDelay(0.06f);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces an entry by name: the first entry with a matching name is removed, the new one is
	/// appended at the end, and the same list object is handed to every controller.
	/// </summary>
	public void CreateEventInfo(string infoName, float infoValue, float duration) {
		
		EventInfo newInfo = new EventInfo();
		newInfo.name = infoName;
		newInfo.value = infoValue;
		newInfo.duration = duration;
		EventInfoList infoList = GetFireController[0].eventInfoList;
		if (infoList.Count > 0) {
			foreach (EventInfo info in infoList) {
				if (info.name == infoName) {
					// Stopping right after the removal means enumeration never continues over the
					// changed list, and at most one duplicate is removed.
					infoList.Remove(info);
					break;
				}
			}
		}
		infoList.Add(newInfo);
		foreach(EventFireController FC in GetFireController){
			FC.eventInfoList = infoList;
		}
	}
	
	/// <summary>
	/// These are EasyTouch's static events, so every gesture anywhere reaches the handlers, and
	/// each handler filters on pickedObject. They must be unsubscribed before this instance is
	/// destroyed.
	/// </summary>
	void RegisterDelegates(){
	
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchEnd;
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}
	
	void UnregisterdDelegates(){
		
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchEnd;
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}
	
	/// <summary>
	/// Pool spawn callback. SetAsEditMode can immediately pack the turret back into the inventory
	/// when the population cap is exceeded.
	/// </summary>
	void OnSpawned(){
		
		if(!SetAsVisit){
			if(!EventCreate){
				CreateEventInfo();
			}

			SetAsEditMode();

			GamePlayLogic.Instance.AddToAttackable(thisTransform);
			GetTargetable.AddOnHitDelegate(OnHit);
			GUILogics.Instance.GetGridData.AddOccupiedPosition(thisTransform.position);
			
			// The guard keeps repeated spawns from stacking several repeating invokes.
			if(!IsInvoking("FireAnimate")){
				InvokeRepeating("FireAnimate", 1f, 6f);
			}
		}
	}
	
	/// <summary>
	/// Mirrors OnSpawned: it releases the attackable entry and the grid cell at the current
	/// position, so it must run before the turret is moved elsewhere.
	/// </summary>
	void OnDespawned(){
		
		if(!SetAsVisit){
			GamePlayLogic.Instance.RemoveFromAttackable(thisTransform);
			GUILogics.Instance.GetGridData.RemoveOccupiedPosition(thisTransform.position);
			
			if(IsInvoking("FireAnimate")){
				CancelInvoke("FireAnimate");
			}
		}
	}
	
	/// <summary>
	/// Drops the hit delegate and the static touch subscriptions so the destroyed component is no
	/// longer called.
	/// </summary>
	void OnDestroy(){
		GetTargetable.RemoveOnHitDelegate(OnHit);
		UnregisterdDelegates();
	}
	
	/// <summary>
	/// Passed to AstarPath.RegisterSafeUpdate so the pathfinding graph is updated at a point where
	/// the pathfinder allows it, using the current collider bounds.
	/// </summary>
	void GraphUpdate(){
		Bounds b = gameObject.GetComponent<BoxCollider>().bounds;
		GraphUpdateObject guo = new GraphUpdateObject(b);
		GamePlayLogic.Instance.GetPath.UpdateGraphs(guo);
	}
	
	/// <summary>
	/// Ignored while disabled or when DyMaxHealth is zero or less. Only MonsterDamage entries
	/// count, and each one is applied separately, so two such entries deal two hits.
	/// </summary>
	protected void OnHit(EventInfoList infoList, Target target) {
		
		if(isDisabled){
			return;
		}
		if(DatabaseController.Instance.GetSaveSystem.DyMaxHealth <= 0){
			return;
		}
		foreach(EventInfo info in infoList) {
			switch(info.name){
				case "MonsterDamage" : 
					ApplyDamage(info.value);
					break;
			}
		}
	}
	
	public void AddToCurrentKill(int AddAmount){
		
		// The kill cap uses <=, so with a threshold of 10 a count of 10 is still accepted and
		// becomes 11, after which further kills stop being recorded at this level.
		if(TurretLevel <= 9 && CurrentKill <= KillTillNextLevel[TurretLevel]){
			if(!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains("Hardcore Defender") && DatabaseController.Instance.GetSaveSystem.HoldTurretAI == this){
				AchievementManager.Instance.DisplayAchievement("Hardcore Defender");
			}
			
			CurrentKill += AddAmount;
			// The old string locates the save entry, so TurretString must match it exactly; if no
			// entry matches, IndexOf gives -1 and the indexed write throws.
			int Getindex = DatabaseController.Instance.GetSaveSystem.TurretString.IndexOf(TurretString);
			string delimiter = "|";
			// The saved format is ID|icon|Turret|level|kills|x|y|z; for example, turret 3 at level
			// 1 with 12 kills at (4,0,6) gives 3|IconString|Turret|1|12|4|0|6, with the icon name
			// in the second field.
			string newString = TurretID + delimiter + IconString + delimiter + "Turret" + delimiter + TurretLevel +delimiter + CurrentKill + 
			delimiter + thisTransform.position.x + delimiter + thisTransform.position.y + delimiter + thisTransform.position.z;
			DatabaseController.Instance.GetSaveSystem.TurretString[Getindex] = newString;
			TurretString = newString;
			
			CheckKillForUpgrade();
		}
	}
	
	/// <summary>
	/// Visual only: the level is not changed here. The first time, it spawns a LevelUp effect 3
	/// units above the turret plus a Heal burst and schedules despawn after 360 s; later calls
	/// replace the previous effect without a timed despawn.
	/// </summary>
	public void CheckKillForUpgrade(){
		
		if(TurretLevel <= 9 && CurrentKill >= KillTillNextLevel[TurretLevel]){

			if(TempParticles == null){
				TempParticles = PathologicalGames.PoolManager.Pools["Particles"].Spawn("LevelUp" , new Vector3(thisTransform.position.x, (thisTransform.position.y + 3),
					thisTransform.position.z), Quaternion.identity);
				TempParticles.parent = thisTransform;
				PathologicalGames.PoolManager.Pools["Particles"].Spawn("Heal", thisTransform.position, Quaternion.identity);
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(TempParticles, 360f);
			}
			else{
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(TempParticles);
				TempParticles = PathologicalGames.PoolManager.Pools["Particles"].Spawn("LevelUp" , new Vector3(thisTransform.position.x, (thisTransform.position.y + 3),
					thisTransform.position.z), Quaternion.identity);
				TempParticles.parent = thisTransform;
				PathologicalGames.PoolManager.Pools["Particles"].Spawn("Heal", thisTransform.position, Quaternion.identity);
			}
		}
	}
	
	public void UpGradeTurret(){
		
		// The cost is the upgrade minutes for the current level times 150, so 4 minutes costs 600
		// gold. A worker is also required; with enough gold but no worker, the last branch shows
		// the worker popup.
		int TotalCost = UpgradeMinutes[TurretLevel] * 150;
		if(DatabaseController.Instance.GetSaveSystem.GoldAmount >= TotalCost
			&& DatabaseController.Instance.GetSaveSystem.DyMaxWorker >= 1){
			DatabaseController.Instance.GetSaveSystem.GoldAmount -= TotalCost;
			if(TempParticles.gameObject.activeInHierarchy){
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(TempParticles);
			}
			
			// A placeholder named IconString plus _FAKE runs the timed build for the next level,
			// while this turret's save entry is removed and the save is written right away.
			FakeObject = PathologicalGames.PoolManager.Pools["Turrets"].Spawn(IconString+"_FAKE", transform.position, transform.rotation);
			FakeObject.GetComponent<BuildScript>().TempGameObject = thisGameObject;
			FakeObject.GetComponent<BuildScript>().HoldLevel = TurretLevel+1;
			FakeObject.GetComponent<BuildScript>().InitUpgrade(0 , UpgradeMinutes[TurretLevel], 0, IconString+"_FAKE");
			
			PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("Build",thisTransform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();

			DatabaseController.Instance.GetSaveSystem.RemoveTurret(TurretString, thisGameObject);
			DatabaseController.Instance.GetSaveSystem.SaveAll();
		}
		else if(DatabaseController.Instance.GetSaveSystem.GoldAmount < TotalCost){
			Vector3 NewPos = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(thisTransform.position);
			// The popup shows the shortfall: with 600 needed and 450 held, it shows 150.
			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Coin_001", "[FF0000]-", (TotalCost - DatabaseController.Instance.GetSaveSystem.GoldAmount) , GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(NewPos), 0f));
		}
		else{
			Vector3 NewPos = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(thisTransform.position);
			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode", "[FF0000]-", (DatabaseController.Instance.GetSaveSystem.DyMaxWorker), GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(NewPos), 0f));
		}
	}
	
	/// <summary>
	/// Takes the first unlocked free inventory slot, moves the turret's save string into the
	/// inventory and refunds its population. If no slot is found, error feedback appears at the
	/// last UI hit. Either way, the pick button is greyed out once HoldTurret is empty.
	/// </summary>
	public void PackingTurret(){
		
		InventoryInfo emptySpace = null;
		
		foreach(InventoryInfo info in Inventory.Instance.MaterialSlots){
			
			if(info.isSlotTaken || !info.isUnlock){
				continue;
			}
			else{
				emptySpace = info;
				emptySpace.isSlotTaken = true;
				emptySpace.SlotType = InventoryInfo._SlotType.Turret; 
				emptySpace.SlotAmount = 0;
				emptySpace.SlotArt = IconString;
				emptySpace.SlotSprite.spriteName = IconString;
				emptySpace.SetIcon();
				emptySpace.InventoryString = TurretString;

				DatabaseController.Instance.GetSaveSystem.DyPopCap = DatabaseController.Instance.GetSaveSystem.DyPopCap - DatabaseController.Instance.GetSaveSystem.PopCheck(IconString);
				DatabaseController.Instance.GetSaveSystem.InventoryItem.Add(TurretString);
				DatabaseController.Instance.GetSaveSystem.RemoveTurret(TurretString, thisGameObject);
				DatabaseController.Instance.GetSaveSystem.SaveAll();
				break;
			}
		}
		
		if(emptySpace == null){
			PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("UIError",GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();
			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Cancel", string.Empty , -1, UICamera.lastHit.collider.transform.localPosition, 0f));
			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Inventory", "[ff0000]Full", -1, UICamera.lastHit.collider.transform.localPosition, 0f));
		}
		
		if(DatabaseController.Instance.GetSaveSystem.HoldTurret.Count <= 0){
			WaveSet.Instance.OnScreenButtons[(int)WaveSet._WaveSetButtons.PickTurretButton].GetComponent<BoxCollider>().enabled = false;
			WaveSet.Instance.OnScreenButtons[(int)WaveSet._WaveSetButtons.PickTurretButton].GetComponent<UISprite>().color = Color.grey;
		}
	}
	
	public void ResetPopup(){
		GetPopup = null;
	}
	
	public void On_DoubleTap(Gesture gesture){
		
		if(gesture.pickedObject == thisGameObject){
			
		}
	}
	
	/// <summary>
	/// Idle mode: the turret bounces, the camera turns toward it, and a pooled info panel opens
	/// that follows the turret and despawns after 5 s. Battle mode: the mount GUI opens, and the
	/// mount sender is cleared after 6 s.
	/// </summary>
	public void On_SimpleTap(Gesture gesture){
		
		if(gesture.pickedObject == thisGameObject){
			switch(GUILogics.Instance.GameMode){
				case GUILogics._GameMode.InIdleMode:
					thisGameObject.transform.DOScaleY(1.2f,0.2f);
					thisGameObject.transform.DOScaleY(1f,0.2f).SetDelay(0.2f);
					
					CheckKillForUpgrade();
					
					GamePlayLogic.Instance.GameCamera.transform.DOLookAt(thisTransform.position , 0.5f);
	
					Transform HoldTransTurretInfo = PathologicalGames.PoolManager.Pools["HudText"].Spawn("TurretInfoPanel");
					
					if(GUILogics.Instance.TurretInfoPanel == null){
						GUILogics.Instance.TurretInfoPanel = HoldTransTurretInfo.gameObject;
					}
					else{
						// The previous panel is only sent back and scaled to zero; the 5 s despawn
						// scheduled when it was spawned removes it.
						NGUITools.PushBack(GUILogics.Instance.TurretInfoPanel);
						GUILogics.Instance.TurretInfoPanel.transform.localScale = Vector3.zero;
						GUILogics.Instance.TurretInfoPanel = HoldTransTurretInfo.gameObject;
					}

					NGUITools.BringForward((GUILogics.Instance.TurretInfoPanel));

					GUILogics.Instance.TurretInfoPanel.transform.localScale = Vector3.zero;
					TweenAlpha.Begin(GUILogics.Instance.TurretInfoPanel.gameObject, 0.5f, 1f);
					TweenScale.Begin(GUILogics.Instance.TurretInfoPanel.gameObject, 0.2f, Vector3.one);
					
					Vector3 newPos = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(thisTransform.position);
					GUILogics.Instance.TurretInfoPanel.transform.position = GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(newPos);
					
					GetPopup = GUILogics.Instance.TurretInfoPanel.gameObject.GetComponent<TurretPopup>();
					GetPopup.GetTurretAI = thisGameObject.GetComponent<TurretAI>();
					GUILogics.Instance.TurretInfoPanel = GetPopup.gameObject;
					UIFollowTarget HoldFollow = GUILogics.Instance.TurretInfoPanel.gameObject.GetComponent<UIFollowTarget>();
					HoldFollow.target = thisTransform;
					HoldFollow.uiCamera = GamePlayLogic.Instance.GuiCamera;
					HoldFollow.gameCamera = GamePlayLogic.Instance.GameCamera;
					GetPopup.ApplyStats();
					
					PathologicalGames.PoolManager.Pools["HudText"].Despawn(HoldTransTurretInfo.transform , 5f);
					break;
				case GUILogics._GameMode.InBattleMode:
					StartCoroutine(NullMountSender());
					PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("TurretSelect", GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();
					GamePlayLogic.Instance.GameCamera.transform.DOLookAt(thisTransform.position , 0.5f);
					GUILogics.Instance.MountGUI(GetMountSender, this);
					break;
			}
		}
	}

	IEnumerator NullMountSender(){
		
		yield return new WaitForSeconds(6);
		
		GetMountSender = null;
	}
	
	IEnumerator FadeAlpha (GameObject FadeObj , float _duration , float _alpha, float delay){
		yield return new WaitForSeconds(delay);
		
		TweenAlpha.Begin(FadeObj, _duration, _alpha);
	}
	
	/// <summary>
	/// Only acts in edit mode. Camera rotation and camera commands are locked so a drag moves the
	/// turret instead of the view, and the current bounds are saved for the graph refresh on
	/// release.
	/// </summary>
	public void On_TouchStart(Gesture gesture){
		
		if(gesture.pickedObject == thisGameObject && UITransitions.Instance.inEditMode){
			
			GUILogics.Instance.GetRotator.enabled = false;
			CameraLimits.Instance.LockCommand = true;
			
			PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("TurretSelect",GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();

			Bounds b = gameObject.GetComponent<BoxCollider>().bounds;
			OldGeo = new GraphUpdateObject(b);
			
			if(UITransitions.Instance.inEditMode){
				RangeIndicator.gameObject.SetActive(true);
			}
			else if(WaveSet.Instance.WaveStarted){
				
				UITransitions.Instance.TempTurret = gameObject;
			}
		}
	}
	
	/// <summary>
	/// Updates the graph for both the new and the old footprint, then rewrites the save string with
	/// the new position and saves.
	/// </summary>
	public void On_TouchEnd(Gesture gesture){
		
		if(gesture.pickedObject == thisGameObject && UITransitions.Instance.inEditMode){
			
			GUILogics.Instance.GetRotator.enabled = true;
			CameraLimits.Instance.LockCommand = false;
			RangeIndicator.gameObject.SetActive(false);
			thisTransform.localScale = Vector3.one;
			
			Bounds b = gameObject.GetComponent<BoxCollider>().bounds;
			GraphUpdateObject guo = new GraphUpdateObject(b);
			GamePlayLogic.Instance.GetPath.UpdateGraphs(guo, 0f);
			GamePlayLogic.Instance.GetPath.UpdateGraphs(OldGeo, 0f);
			
			int Getindex = DatabaseController.Instance.GetSaveSystem.TurretString.IndexOf(TurretString);
			string delimiter = "|";
			string newString = TurretID + delimiter + IconString + delimiter + "Turret" + delimiter + TurretLevel +delimiter + CurrentKill + 
			delimiter + thisTransform.position.x + delimiter + thisTransform.position.y + delimiter + thisTransform.position.z;
			DatabaseController.Instance.GetSaveSystem.TurretString[Getindex] = newString;
			TurretString = newString;
			
			DatabaseController.Instance.GetSaveSystem.SaveAll();
		}
	}
	
	IEnumerator FireMasterShot(){
		
		// Counted before the loop: each clip's SetReload takes its ammo at once.
		int Ammo = DatabaseController.Instance.GetSaveSystem.MasterShotAmmo;
		// Fires one volley per round, 0.1 s apart, so AmmoClip needs at least as many entries as
		// MasterShotAmmo.
		for(int i =0; i < Ammo; i++){
			StartCoroutine(GuiLabels.Instance.AmmoClip[i].GetComponent<AmmoReload>().SetReload());
			FireWeapon();
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Started by Update after the hold timer runs out. Charge particles are parented to each
	/// muzzle while the button is held. On release, an armed charge fires the master shot;
	/// otherwise a charge-down sound plays. In both cases the particles go back to their pool
	/// parent before despawn.
	/// </summary>
	IEnumerator ReadyChargeShot(){
		
		ChargingShot = true;
		bool ReadyToShoot = false;
		Transform ChargeUP = null;
		Transform ChargeHOLD = null;
		Transform ChargeDOWN = null;
		Transform GetParent = null;
		List<Transform> ChargeParticle = new List<Transform>(); 
		
		ChargeUP = PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("ChargeUP", thisTransform.position , Quaternion.identity);
		
		foreach(EventFireController FC in GetFireController){
			Transform ChargeParticleSingle = PathologicalGames.PoolManager.Pools["Particles"].Spawn("ChargeUp",
				FC.spawnEventTriggerAtTransform.position, Quaternion.identity);
			GetParent = ChargeParticleSingle.parent;
			ChargeParticleSingle.parent = FC.spawnEventTriggerAtTransform;
			
			ChargeParticle.Add(ChargeParticleSingle);
		}
		
		while(Input.GetMouseButton(0)){
			
			// 40 / 0.1 = 400 fixed steps, and 400 × 0.0025 fills the progress bar to 1.0; at
			// Unity's default 0.02 s fixed step, that is about 8 s of holding.
			if(ChargingShotCounter >= 40f && !ReadyToShoot){
				ChargeHOLD = PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("ChargeHOLD", thisTransform.position , Quaternion.identity);
				ReadyToShoot = true;
			}
			else{
				ChargingShotCounter += 0.1f;
				GuiLabels.Instance.ProgressBar.value += 0.0025f;
			}
			yield return new WaitForFixedUpdate();
		}
		
		if(ReadyToShoot){
			ChargingShotCounter = 0f;
			ChargingShot = false;
			GuiLabels.Instance.ProgressBar.value = 0;
			foreach(Transform t in ChargeParticle){
				t.parent = GetParent;
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(t);
			}
			StartCoroutine(FireMasterShot());
			PathologicalGames.PoolManager.Pools["ProjectileAudio"].Despawn(ChargeHOLD);
		}
		else{
			ChargingShotCounter = 0f;
			ChargingShot = false;
			GuiLabels.Instance.ProgressBar.value = 0;
			foreach(Transform t in ChargeParticle){
				t.parent = GetParent;
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(t);
			}
			
			PathologicalGames.PoolManager.Pools["ProjectileAudio"].Despawn(ChargeUP);
			ChargeDOWN = PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("ChargeDown", thisTransform.position , Quaternion.identity);
		}
	}
	
	bool ChargingShot;
	
	/// <summary>
	/// Manual fire runs only while this instance is the mounted turret and the game is in mount
	/// mode.
	/// </summary>
	void Update(){

		if(BeenAttacked > 0){
			BeenAttacked -= Time.deltaTime;
		}
		
		if(DatabaseController.Instance.GetSaveSystem.HoldTurretAI == this && GUILogics.Instance.GameMode == GUILogics._GameMode.InMountTurret){
			
			// The flag is overwritten on each pass, so it ends up reflecting only the last
			// controller in the list.
			foreach(EventFireController FC in GetFireController){
				if(FC.fireIntervalCounter <= 0f){
					ReadyToFire = true;
				}
				else{
					ReadyToFire = false;
				}
			}
			
			if(Input.GetMouseButton(0) && !ChargingShot){
				ChargeTimer -= Time.deltaTime;
			}
			else{
				ChargeTimer = 1.5f;
			}
			
			// ReadyChargeShot sets ChargingShot before its first yield, so the next frame resets
			// the timer and no second charge starts.
			if(ChargeTimer <= 0){
				StartCoroutine(ReadyChargeShot());
			}
			
			if(Input.GetMouseButtonDown(0) && ReadyToFire && !isDisabled){
				FireWeapon();
			}
		}
	}
	
	/// <summary>
	/// Runs every 6 s but acts only outside mount and battle modes; a roll of 0 to 35 turns the
	/// turret.
	/// </summary>
	void FireAnimate(){
		
		if(GUILogics.Instance.GameMode != GUILogics._GameMode.InMountTurret
			&& GUILogics.Instance.GameMode != GUILogics._GameMode.InBattleMode){
			
			int RanNum = NGUITools.RandomRange(0,100);
		
			if(RanNum <= 35){
				RotateTurret();
			}
		}
	}
	
	/// <summary>
	/// Plays the look sound at a random pitch and tweens the aim to a random pitch of -45 to 45 and
	/// yaw of -180 to 180 over 2 to 6 s.
	/// </summary>
	void RotateTurret(){
		
		AudioSource GetAudio = PathologicalGames.PoolManager.Pools["ProjectileAudio"
			].Spawn("TurretLook",thisTransform.position,Quaternion.identity).GetComponent<AudioSource>();
		
		GetAudio.pitch = Random.value;
		
		GetAudio.Play();

		TurretLook.transform.DOLocalRotate(new Vector3(NGUITools.RandomRange(-45, 45),
			NGUITools.RandomRange(-180, 180), 0),NGUITools.RandomRange(2, 6));
	}
	
	public void On_DragStart(Gesture gesture){
		
		if(gesture.pickedObject == thisGameObject && UITransitions.Instance.inEditMode){
		
		}
	}
	
	/// <summary>
	/// Casts from the camera through the pointer. Hits on layer 9 or 11 snap to the nearest grid
	/// box, and the turret moves only if that cell is free. The new cell is marked occupied before
	/// the old one is released, and HeightCheck recomputes the range for the new height.
	/// </summary>
	public void On_Drag(Gesture gesture){
		
		if(gesture.pickedObject == thisGameObject && UITransitions.Instance.inEditMode){
			
		    Ray ray = GamePlayLogic.Instance.GameCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(GamePlayLogic.Instance.GameCamera.transform.position, ray.direction, out hit)){
				if(hit.collider.gameObject.layer == 9 || hit.collider.gameObject.layer == 11){
					Vector3 NewPos = GamePlayLogic.Instance.GetGrid.NearestBoxW(hit.point);
					if(!GUILogics.Instance.GetGridData.OccupiedPosition.Contains(NewPos)){
						Vector3 StorePos = thisTransform.position;
						thisTransform.position = NewPos;
						HeightCheck();
						GUILogics.Instance.GetGridData.AddOccupiedPosition(NewPos);
						GUILogics.Instance.GetGridData.RemoveOccupiedPosition(StorePos);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The world position is mapped to the GUI camera through viewport space. The label uses
	/// DamageColor unless white is forced, rises 100 units over 3 s, fades over 2.8 s and returns
	/// to the pool after 5 s.
	/// </summary>
	public void DamageTargetText(object TextDisplay , bool OverrideColor, float duration, Transform Target){
		
		UILabel HoldLabel = PathologicalGames.PoolManager.Pools["HudText"].Spawn("DamageText").GetComponent<UILabel>();
		
		Vector2 Pos = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(Target.position); 
		HoldLabel.transform.position = GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(Pos);
		
		if(!OverrideColor){
			HoldLabel.color = DamageColor;
		}
		else{
			HoldLabel.color = Color.white;
		}
		
		HoldLabel.text = TextDisplay.ToString();
		
		HoldLabel.transform.DOLocalMoveY(HoldLabel.transform.localPosition.y + 100f, 3f);
		
		TweenAlpha.Begin(HoldLabel.gameObject, 2.8f, 0f);
		
		PathologicalGames.PoolManager.Pools["HudText"].Despawn(HoldLabel.transform, 5f);
	}
	
	void HeightCheck(){
		
		// The tracker range is not reset to CacheRange before this switch, so a height outside the
		// listed cases keeps whatever range an earlier HeightCheck set.
		// Each entry is how far the range widens for the turret's floored height; only even
		// heights 2 to 10 match, so at height 4 a range of (10,10,10) becomes (14,14,14),
		// while odd heights, zero and anything above 10 leave the range as it already was.
		switch(Mathf.FloorToInt(transform.position.y)){
			case 0: break;
			case 2: GetTracker.range = CacheRange + (Vector3.one * 2); 
				break;
			case 4: GetTracker.range = CacheRange + (Vector3.one * 4); 
				break;
			case 6: GetTracker.range = CacheRange + (Vector3.one * 6); 
				break;
			case 8: GetTracker.range = CacheRange + (Vector3.one * 8); 
				break;
			case 10: GetTracker.range = CacheRange + (Vector3.one * 10); 
				break;
		}
		
		// Keeps the visible range indicator sized to whatever range the tracker ended with.
		RangeIndicator.localScale = GetTracker.range;
	}
	
	/// <summary>
	/// Scaling the detection area to zero stops targeting for the given time without deactivating
	/// it; the scale captured at the start is then restored.
	/// </summary>
	public IEnumerator DisableTurret(float Duration){
		
		Vector3 AreaScale = GetTracker.area.transform.localScale;
		
		GetTracker.area.transform.localScale = Vector3.zero;
		
		yield return new WaitForSeconds(Duration);
		
		GetTracker.area.transform.localScale = AreaScale;
	}
	
	public void SetMatColor(Color MatColor , float Speed){

	}
	
	/// <summary>
	/// Waits until Awake has assigned the tracker. In edit mode the detection area is hidden and
	/// the collider becomes a trigger. If the population cap is above the player level, the turret
	/// is packed back into the inventory.
	/// </summary>
	public IEnumerator SetAs_EditMode(){
		while (GetTracker == null)
        {
			yield return null;
        }
		
		
		GetTracker.area.gameObject.SetActive(false);
		GetComponent<Collider>().isTrigger = true;
		
		if(DatabaseController.Instance.GetSaveSystem.DyPopCap > DatabaseController.Instance.GetSaveSystem.Level){
			
			 PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("UIError",GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();
			
			DatabaseController.Instance.appendLog("TurretsAI:SetAs_EditMode:(Turret population max!)");
			
			StartCoroutine(GUILogics.Instance.GivePopReward("Turrent", "[ff0000]" , (DatabaseController.Instance.GetSaveSystem.DyPopCap - DatabaseController.Instance.GetSaveSystem.Level),Vector3.zero,0));
			PackingTurret();
		}
	}
	
	/// <summary>
	/// A wrapper so callers without coroutine access can start edit mode.
	/// </summary>
	public void SetAsEditMode(){
		StartCoroutine(SetAs_EditMode());
	}
	
	/// <summary>
	/// Reverses edit mode and recomputes the height-based range for where the turret now stands.
	/// </summary>
	public void SetAsPlayMode(){
		
		GetTracker.area.gameObject.SetActive(true);
		RangeIndicator.gameObject.SetActive(false);
		transform.localScale = Vector3.one;
		GetComponent<Collider>().isTrigger = false;
		HeightCheck();
	}
	
	/// <summary>
	/// Touch handlers are dropped so taps cannot select turrets while mounted. The camera's pose is
	/// stored for the return trip, auto-aim is disabled, and the camera is reparented onto
	/// CameraMount. Setting HoldTurretAI here is what Update, AddToCurrentKill and ApplyDamage
	/// check.
	/// </summary>
	public void TurretIsMounted(){
		
		UnregisterdDelegates();
		ObjectInteraction.Instance.UnRegisterTouchEvent();
		
		GetMountSender = null;
		GUILogics.Instance.GameMode = GUILogics._GameMode.InMountTurret;
		
		SetLayerRecursively(GamePlayLogic.Instance.GameGUI,27);
		SetLayerRecursively(GamePlayLogic.Instance.TurretGUI,5);
		
		GamePlayLogic.Instance.GameCamera.GetComponent<CPEMouseLook>().HoldPos = GamePlayLogic.Instance.GameCamera.transform.localPosition;
		GamePlayLogic.Instance.GameCamera.GetComponent<CPEMouseLook>().HoldRot = GamePlayLogic.Instance.GameCamera.transform.localEulerAngles;
		
		if(gameObject.GetComponent<AngleLimitModifier>() != null){
			gameObject.GetComponent<AngleLimitModifier>().filterType = AngleLimitModifier.FILTER_TYPE.IgnoreTargetTracking;
		}
		else{
			gameObject.GetComponent<AngleLimitWithMultipleFireEvent>().filterType = AngleLimitWithMultipleFireEvent.FILTER_TYPE.IgnoreTargetTracking;
		}
		
		HoldGameCamera = GamePlayLogic.Instance.GameCamera.transform.parent.gameObject;
		
		GamePlayLogic.Instance.GameCamera.transform.parent = CameraMount;
		
		// This is CameraViewObject's parent, the same transform whose rotation FireWeapon gives to
		// projectiles, so mouse-look aim and shot direction stay together.
		GamePlayLogic.Instance.GameCamera.GetComponent<CPEMouseLook>().thisTran = GamePlayLogic.Instance.GameCamera.transform.parent.transform.parent.parent;
		
		GamePlayLogic.Instance.GameCamera.transform.DOLocalMove(Vector3.zero , 1.5f);
		GamePlayLogic.Instance.GameCamera.transform.DOLocalRotate(Vector3.zero , 1f).SetDelay(0.5f);
		
		AreaScript.gameObject.SetActive(false);
		TurretLook.enabled = false;
		CameraLimits.Instance.UnRegisteredTouchEvent();

		DatabaseController.Instance.GetSaveSystem.HoldTurretAI = this;

		GetTracker.enabled = false;
		
		SetLayerRecursively(GuiLabels.Instance.TopLeftMount,5);
	}
	
	/// <summary>
	/// Restores the state TurretIsMounted changed, choosing battle or idle mode from whether a wave
	/// is running. The camera is reparented before HoldGameCamera is cleared.
	/// </summary>
	public void TurretIsUnmounted(){
		
		RegisterDelegates();
		ObjectInteraction.Instance.RegisterTouchEvent();
		
		GetMountSender = null;
		if(WaveSet.Instance.WaveStarted){
			GUILogics.Instance.GameMode = GUILogics._GameMode.InBattleMode;
		}
		else{
			GUILogics.Instance.GameMode = GUILogics._GameMode.InIdleMode;
		}
		
		SetLayerRecursively(GamePlayLogic.Instance.GameGUI,5);
		SetLayerRecursively(GamePlayLogic.Instance.TurretGUI,27);
		
		if(gameObject.GetComponent<AngleLimitModifier>() != null){
			gameObject.GetComponent<AngleLimitModifier>().filterType = AngleLimitModifier.FILTER_TYPE.WaitToFireEvent;
		}
		else{
			gameObject.GetComponent<AngleLimitWithMultipleFireEvent>().filterType = AngleLimitWithMultipleFireEvent.FILTER_TYPE.WaitToFireEvent;
		}
		
		GamePlayLogic.Instance.GameCamera.transform.parent = HoldGameCamera.transform;
		HoldGameCamera = null;
		
		GamePlayLogic.Instance.GameCamera.GetComponent<CPEMouseLook>().thisTran = GamePlayLogic.Instance.GameCamera.transform;

		GamePlayLogic.Instance.GameCamera.transform.DOLocalMove(GamePlayLogic.Instance.GameCamera.GetComponent<CPEMouseLook>().HoldPos , 1.5f);
		GamePlayLogic.Instance.GameCamera.transform.DOLocalRotate(GamePlayLogic.Instance.GameCamera.GetComponent<CPEMouseLook>().HoldRot , 1f).SetDelay(0.5f);

		AreaScript.gameObject.SetActive(true);
		TurretLook.enabled = true;
		CameraLimits.Instance.RegisteredTouchEvent();
		CameraLimits.Instance.LockCommand = false;
		CameraLimits.Instance.GetMouseLook.SetLook = false;
		DatabaseController.Instance.GetSaveSystem.HoldTurretAI = null;
		GetTracker.enabled = true;
	}

	/// <summary>
	/// Assigns the layer depth-first to the object and every descendant.
	/// </summary>
	void SetLayerRecursively(GameObject obj, int newLayer)
	{
	    if (null == obj)
	    {
	        return;
	    }
	    
	    obj.layer = newLayer;
	    
	    foreach (Transform child in obj.transform)
	    {
	        if (null == child)
	        {
	            continue;
	        }

	        SetLayerRecursively(child.gameObject, newLayer);
	    }
	}
	
	/// <summary>
	/// Any hit restarts the 5 s regeneration delay, and damage is floored, so 3.7 removes 3. At
	/// zero or below the turret becomes untargetable, stops tracking, droops, shows a disable
	/// timer, frees its pathfinding footprint and unmounts if it is the mounted one. Otherwise a
	/// hit flash plays unless one is already running.
	/// </summary>
	public void ApplyDamage(float Damage){

		BeenAttacked = 5f;

		PathologicalGames.PoolManager.Pools["Particles"].Spawn("TurretHit", thisTransform.position, Quaternion.identity);

		Health -= Mathf.FloorToInt(Damage);
		if(Health <= 0){
			
			gameObject.GetComponent<Targetable>().isTargetable = false;
			isDisabled = true;
			GetTracker.enabled = false;
			AreaScript.gameObject.SetActive(false);
			thisGameObject.layer = 24;
			
			TurretLook.transform.DORotate(new Vector3(60,90,0) , 5f);
			
			PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("TurretDown", thisTransform.position , Quaternion.identity);
			
			DisableTimer HoldTimer = PathologicalGames.PoolManager.Pools["HudText"].Spawn("TurretDisableTimer").GetComponent<DisableTimer>();
			HoldTimer.GetTurretAI = this;
			HoldTimer.StartTimer();
			UIFollowTarget Follow = HoldTimer.GetComponent<UIFollowTarget>();
			Follow.uiCamera = GamePlayLogic.Instance.GuiCamera;
			Follow.gameCamera = GamePlayLogic.Instance.GameCamera;
			Follow.target = thisTransform;
			
			AstarPath.RegisterSafeUpdate(GraphUpdate);
			gameObject.GetComponent<BoxCollider>().enabled = false;
			
			foreach(MeshRenderer mesh in MeshRen){
				mesh.material = DisableShader;
			}
			if(DatabaseController.Instance.GetSaveSystem.HoldTurretAI == this){
				TurretIsUnmounted();
			}
		}
		else{
			if(!BoolRecieveDamge){
				StartCoroutine(ApplyHit());
			}
		}
	}
	
	bool BoolRecieveDamge;
	
	/// <summary>
	/// Five cycles alternating hit and normal material at frame end, about ten frames; the flag
	/// keeps a second hit from starting an overlapping flash.
	/// </summary>
	IEnumerator ApplyHit(){
		
		BoolRecieveDamge = true;
		for(int i = 0 ; i < 5 ; ++i){
			foreach(MeshRenderer mesh in MeshRen){
				mesh.material = HitShaer;
			}
			yield return new WaitForEndOfFrame();
			foreach(MeshRenderer mesh in MeshRen){
				mesh.material = NormalShader;
			}
			yield return new WaitForEndOfFrame();
		}
		foreach(MeshRenderer mesh in MeshRen){
			mesh.material = NormalShader;
		}
		BoolRecieveDamge = false;
	}
	
	/// <summary>
	/// Comes back with only 10 health, and regeneration ticks every 3 s. The detection area is
	/// active in battle mode, and in mount mode unless this turret is the mounted one; outside
	/// those modes it stays hidden and the turret turns back to rest.
	/// </summary>
	public void Revive() {
		isDisabled = false;
		GetTracker.enabled = true;
		thisGameObject.layer = 10;
		gameObject.GetComponent<Targetable>().isTargetable = true;
		if(GUILogics.Instance.GameMode == GUILogics._GameMode.InBattleMode || 
			GUILogics.Instance.GameMode == GUILogics._GameMode.InMountTurret){
			
			if(GUILogics.Instance.GameMode == GUILogics._GameMode.InMountTurret && 
				DatabaseController.Instance.GetSaveSystem.HoldTurretAI == this){
				
				AreaScript.gameObject.SetActive(false);
			}
			else{
				AreaScript.gameObject.SetActive(true);
			}
		}
		else{
			AreaScript.gameObject.SetActive(false);
			TurretLook.transform.DORotate(new Vector3(0, 90, 0) , 5f);
		}
		gameObject.GetComponent<BoxCollider>().enabled = true;

		AstarPath.RegisterSafeUpdate(GraphUpdate);
		Health = 10;
		PathologicalGames.PoolManager.Pools["ProjectileAudio"].Spawn("TurretUp", thisTransform.position, Quaternion.identity);
		foreach(MeshRenderer mesh in MeshRen){
			mesh.material = NormalShader;
		}
		
		InvokeRepeating("AddToHealth", 3f, 3f);
	}
	
	/// <summary>
	/// Heals only after 5 s without hits. With LightAttribute 2, each tick adds 7, so from 10 to a
	/// cap of 100 takes 13 ticks, about 39 s, before the value clamps and the invoke stops.
	/// </summary>
	private void AddToHealth() {
		if(BeenAttacked <= 0){
			if(Health < CacheHealth){
				Health += 5 + DatabaseController.Instance.GetSaveSystem.LightAttribute;
				
				int HealAmount = 5 + DatabaseController.Instance.GetSaveSystem.LightAttribute;
				
				DamageTargetText("[FFFF00]+" + HealAmount + "[-]" , true, 3f, thisTransform);
				PathologicalGames.PoolManager.Pools["Particles"].Spawn("Heal", thisTransform.position, Quaternion.identity);
			}
			if(Health >= CacheHealth){
				Health = CacheHealth;
				CancelInvoke("AddToHealth");
			}
		}
	}
	
	bool ReadyToFire;
	/// <summary>
	/// Each controller spawns the primary's projectile prefab at its own muzzle, using the
	/// mouse-look transform's rotation. The trigger is given that controller's info list and owner
	/// before the controller fires immediately.
	/// </summary>
	public void FireWeapon() {
		
		foreach(EventFireController evFC in GetFireController){
			
			string ProjectileName = GetFireController[0].eventTriggerPrefab.name;
			
			Transform Projectile = 
					PathologicalGames.PoolManager.Pools["TurretsProjectile"].Spawn(ProjectileName, evFC.spawnEventTriggerAtTransform.position, CameraViewObject.transform.parent.rotation);
			EventTrigger et = Projectile.GetComponent<EventTrigger>();
			et.eventInfoList = evFC.eventInfoList;
			et.fireController = evFC;
			
			evFC.FireImmediately(true);
		}
	}
}
