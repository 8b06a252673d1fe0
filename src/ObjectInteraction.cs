/*
 * Turns taps on the game world into block selection, harvesting and item placement. A tap raycasts
 * from the game camera, and the layer it hits decides what happens. In idle mode, a selected raw
 * block shows an info popup or its running timer. In edit mode, a placeable surface receives the
 * item in the active inventory slot. Raw blocks are recognised by name and mapped to a fixed
 * harvest time, experience, gold and hammer requirement. Instance and the EasyTouch subscription
 * are set up in Awake and Start and removed on destroy or quit.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;

public class ObjectInteraction : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared on destroy or quit; if several instances exist, the last one to
	/// wake is kept.
	/// </summary>
	public static ObjectInteraction Instance;

	public Texture2D CursorEmpty;
	public Texture2D CursorClick;

	/// <summary>
	/// Block most recently selected by a simple tap in idle mode; OnDoubleTap acts only when the
	/// double-tapped block is this same object.
	/// </summary>
	private GameObject _LastObject;
	private GameObject _DoubleTapObject;
	/// <summary>
	/// Popup currently on screen; RawPopUp fades a different stored popup before replacing it, and
	/// clears this when its own popup is despawned.
	/// </summary>
	public GameObject _LastPopUp;

	/// <summary>
	/// Face of a box hit by a ray, as BoxFace derives it from the hit normal; None means no listed
	/// face matched.
	/// </summary>
	public enum _BoxFace
	{
		None = 0,
		North = 1,
		South = 2,
		East = 3,
		West = 4,
		Up = 5,
		Down = 6,
	}

	private GameObject DoubleTapObject
	{
		get { return _DoubleTapObject; }
		set { _DoubleTapObject = value; }
	}

	private GameObject LastObject
	{
		get { return _LastObject; }
		set { _LastObject = value; }
	}

	//Business Logics
	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		RegisterTouchEvent();
	}

	/// <summary>
	/// The handler stays on the static EasyTouch event until UnRegisterTouchEvent removes it.
	/// </summary>
	public void RegisterTouchEvent()
	{
		EasyTouch.On_SimpleTap += OnSimpleTap;
	}

	public void UnRegisterTouchEvent()
	{
		EasyTouch.On_SimpleTap -= OnSimpleTap;
	}

	/// <summary>
	/// Spawns a pooled audio object from the "ProjectileAudio" pool at the position and plays it;
	/// nothing here despawns it.
	/// </summary>
	private void PlayAudio(string audioName, Vector3 position)
	{
		PoolManager.Pools["ProjectileAudio"].Spawn(audioName, position, Quaternion.identity).GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// The last listed key the name contains wins, so "Raw Stone (4)" becomes "Raw Stone"; a name
	/// containing none of the keys is returned unchanged.
	/// </summary>
	public string RawBlockName(string objectName)
	{
		string rawName = objectName;
		if (rawName.Contains("Raw Wood")) rawName = "Raw Wood";
		if (rawName.Contains("Raw Bush")) rawName = "Raw Bush";
		if (rawName.Contains("Raw Dirt")) rawName = "Raw Dirt";
		if (rawName.Contains("Raw Sand")) rawName = "Raw Sand";
		if (rawName.Contains("Raw Water")) rawName = "Raw Water";
		if (rawName.Contains("Raw Stone")) rawName = "Raw Stone";
		if (rawName.Contains("Raw Gold")) rawName = "Raw Gold";
		return rawName;
	}

	/// <summary>
	/// Fills in harvest time in seconds, experience, gold and minimum hammer level; an unrecognised
	/// name leaves all four at 0 and returns false.
	/// </summary>
	public bool RawBlockValues(string rawName, out ObscuredInt totalTime, out ObscuredInt expAmount, out ObscuredInt goldAmount, out ObscuredInt hammerLevel)
	{
		totalTime = 0;
		expAmount = 0;
		goldAmount = 0;
		hammerLevel = 0;

		switch (rawName)
		{
			case "Raw Wood":
				totalTime = 90; expAmount = 120; goldAmount = 24; hammerLevel = 0;
				return true;
			case "Raw Bush":
				totalTime = 10; expAmount = 30; goldAmount = 20; hammerLevel = 0;
				return true;
			case "Raw Dirt":
				totalTime = 5; expAmount = 15; goldAmount = 10; hammerLevel = 0;
				return true;
			case "Raw Sand":
				totalTime = 120; expAmount = 300; goldAmount = 60; hammerLevel = 1;
				return true;
			case "Raw Water":
				totalTime = 600; expAmount = 550; goldAmount = 150; hammerLevel = 1;
				return true;
			case "Raw Stone":
				totalTime = 480; expAmount = 900; goldAmount = 200; hammerLevel = 1;
				return true;
			case "Raw Gold":
				totalTime = 1200; expAmount = 0; goldAmount = 5000; hammerLevel = 2;
				return true;
			case "Raw Iron":
				totalTime = 800; expAmount = 1000; goldAmount = 300; hammerLevel = 2;
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Squashes the block's Y scale to 0.12 and back to 0.1 over 0.4 s, plays the select sound,
	/// then opens the info popup. The lookup result is ignored, so an unrecognised object gets a
	/// popup showing zeros and hammer level 0.
	/// </summary>
	private void PickedObjectIndicator(GameObject picked)
	{
		picked.transform.DOScaleY(0.12f, 0.2f);
		picked.transform.DOScaleY(0.1f, 0.2f).SetDelay(0.2f);
		PlayAudio("ObjectSelect", picked.transform.localPosition);

		ObscuredInt totalTime;
		ObscuredInt expAmount;
		ObscuredInt goldAmount;
		ObscuredInt hammerLevel;
		string rawName = RawBlockName(picked.name);
		RawBlockValues(rawName, out totalTime, out expAmount, out goldAmount, out hammerLevel);

		StartCoroutine(RawPopUp(picked, rawName, rawName, hammerLevel, totalTime, goldAmount, expAmount));
	}

	/// <summary>
	/// Checks in order: a hammer level below the requirement shows "Required"; otherwise, with at
	/// least one worker, a known block without a timer starts harvesting; a block that already has
	/// a timer is finished now; anything else is an error. Unknown objects report level 0, so they
	/// pass the first check.
	/// </summary>
	public void CheckObjectInfo(GameObject picked)
	{
		ObscuredInt totalTime;
		ObscuredInt expAmount;
		ObscuredInt goldAmount;
		ObscuredInt hammerLevel;
		string rawName = RawBlockName(picked.name);

		// Maps the block's world position through viewport coordinates into the GUI camera's
		// space, so the error popups appear over the block.
		Vector3 viewportPoint = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(picked.transform.position);
		Vector3 guiPosition = GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(viewportPoint);

		bool isRawBlock = RawBlockValues(rawName, out totalTime, out expAmount, out goldAmount, out hammerLevel);
		SaveSystem saveSystem = DatabaseController.Instance.GetSaveSystem;

		if (saveSystem.HammerLevel < hammerLevel)
		{
			PlayAudio("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition);
			GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Hammer" + hammerLevel.ToString(), "[ff0000]Required", -1, guiPosition, 0f));
		}
		else if (saveSystem.DyMaxWorker >= 1 && isRawBlock && picked.GetComponent<CreateTimer>() == null)
		{
			CreateTimer timer = HarvestTimer(picked, rawName, expAmount, goldAmount);
			// The last argument is the harvest time from RawBlockValues, for example 90 for Raw
			// Wood.
			timer.Init(picked, true, true, 0, 0, (int)totalTime);

			PlayAudio("Harvest", GamePlayLogic.Instance.GameCamera.transform.localPosition);
			// The block is recorded as pending and saved immediately after the timer starts.
			saveSystem.PendingBlock.Add(picked);
			saveSystem.SaveAll();
		}
		else if (picked.GetComponent<CreateTimer>() != null)
		{
			// Layer 2 is Unity's built-in Ignore Raycast layer, so later taps pass through this
			// block.
			picked.layer = 2;
			picked.GetComponent<CreateTimer>().FinishWork();
		}
		else
		{
			PlayAudio("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition);
			// A known block reaches this branch only when no worker is free, which is shown as
			// "0".
			if (!isRawBlock)
			{
				GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode", "[ff0000]Unknown Object", -1, guiPosition, 0f));
			}
			else
			{
				GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode", "[ff0000]0", -1, guiPosition, 0f));
			}
		}
	}

	/// <summary>
	/// Puts the hammer over a raw block and gives it the harvest timer with its rewards; the caller
	/// starts the timer (Init) or resumes a saved one (ReloadTime).
	/// </summary>
	public CreateTimer HarvestTimer(GameObject picked, string rawName, int expAmount, int goldAmount)
	{
		// Puts the hammer 1 unit toward -x and 3.5 units above the block, then tells HammerAI
		// which block it works on.
		Vector3 hammerPosition = new Vector3(picked.transform.position.x - 1f, picked.transform.position.y + 3.5f, picked.transform.position.z);
		Transform hammer = PoolManager.Pools["Particles"].Spawn("Hammer", hammerPosition, Quaternion.identity);
		hammer.localEulerAngles = Vector3.zero;
		hammer.GetComponent<HammerAI>().BlockTransform = picked.transform;
		hammer.GetComponent<Animator>().Play("HammerWork");

		// Rewards by index: 0 is one unit of the raw item, 1 the experience, 2 the gold; the
		// hammer is attached to the timer as AdditionalVisualArt.
		CreateTimer timer = picked.AddComponent<CreateTimer>();
		timer.isBlock = true;
		timer.RewardSprite = new string[3];
		timer.RewardAmount = new int[3];
		timer.RewardSprite[0] = rawName;
		timer.RewardAmount[0] = 1;
		timer.RewardSprite[1] = "Icon_Exp";
		timer.RewardAmount[1] = expAmount;
		timer.RewardSprite[2] = "Coin_001";
		timer.RewardAmount[2] = goldAmount;
		timer.AdditionalVisualArt = hammer.gameObject;
		return timer;
	}

	/// <summary>
	/// A double tap on a layer 18 block that is not LastObject only updates DoubleTapObject.
	/// </summary>
	private void OnDoubleTap(Gesture gesture)
	{
		Ray ray = GamePlayLogic.Instance.GameCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray.origin, ray.direction, out hit) && hit.transform.gameObject.layer == 18)
		{
			DoubleTapObject = hit.transform.gameObject;
			if (DoubleTapObject == LastObject)
			{
				CheckObjectInfo(DoubleTapObject);
			}
		}
	}

	/// <summary>
	/// Pads to two digits and uses three from 100 upward: 5 gives "05", 150 gives "150".
	/// </summary>
	private string StringText(double value)
	{
		if (value >= 100d)
		{
			return value.ToString("000");
		}
		return value.ToString("00");
	}

	private Color TextRequiredColor(int RequirementLevel)
	{
		if (DatabaseController.Instance.GetSaveSystem.HammerLevel >= RequirementLevel)
		{
			return Color.green;
		}
		return Color.red;
	}

	/// <summary>
	/// Turns the camera toward the block and fades any previous popup, then fills in this one. It
	/// stays 2 s, grows and fades for 0.6 s, and then returns to its pool.
	/// </summary>
	private IEnumerator RawPopUp(GameObject PickedObject, string IconString, string IconName, int HammerLevel, int TotalTime, int GoldAmount, int ExpAmount)
	{
		RawPopUp popUp = PoolManager.Pools["HudText"].Spawn("Sprite_RawPopUp").GetComponent<RawPopUp>();
		GamePlayLogic.Instance.GameCamera.transform.DOLookAt(PickedObject.transform.position, 0.5f);

		// The pool can hand back the very object already stored, in which case it is kept rather
		// than faded.
		if (_LastPopUp == null || _LastPopUp == popUp.gameObject)
		{
			_LastPopUp = popUp.gameObject;
		}
		else
		{
			NGUITools.PushBack(_LastPopUp);
			TweenAlpha.Begin(_LastPopUp, 0.1f, 0f);
			_LastPopUp = popUp.gameObject;
		}

		UIFollowTarget followTarget = popUp.GetComponent<UIFollowTarget>();
		followTarget.target = PickedObject.transform;
		followTarget.gameCamera = GamePlayLogic.Instance.GameCamera;
		followTarget.uiCamera = GamePlayLogic.Instance.GuiCamera;

		System.DateTime initTimeStamp = DatabaseController.Instance.GetSaveSystem.ServerTimeStamp;
		System.TimeSpan finishValue = new System.TimeSpan(0, 0, TotalTime);
		System.DateTime finishTimeStamp = initTimeStamp.Add(finishValue);

		// Starting at zero scale lets it grow to full size in 0.2 s while fading in over 0.5 s.
		popUp.transform.localScale = Vector3.zero;
		TweenAlpha.Begin(popUp.gameObject, 0.5f, 1f);
		TweenScale.Begin(popUp.gameObject, 0.2f, Vector3.one);

		popUp.SelectedGameObject = PickedObject;
		popUp.Icon.spriteName = IconString;
		popUp.ItemName.text = IconString;
		popUp.HammerIcon.spriteName = "Hammer" + HammerLevel.ToString();
		popUp.HammerRequired.color = TextRequiredColor(HammerLevel);

		// The diamond price follows the duration in minutes. Up to 1 minute costs 1, and up to 9
		// is rounded to whole minutes (Raw Sand, 120 s, gives "2"). Longer times go through
		// StringText (Raw Gold, 1200 s, gives "20").
		if (finishValue.TotalMinutes <= 9d)
		{
			if (finishValue.TotalMinutes <= 1d)
			{
				popUp.DiamonAmount.text = "1";
			}
			else
			{
				popUp.DiamonAmount.text = finishValue.TotalMinutes.ToString("0");
			}
		}
		else
		{
			popUp.DiamonAmount.text = StringText(finishValue.TotalMinutes);
		}

		// Built from the minutes and seconds components: 90 s shows "01:30", 1200 s shows "20:00";
		// whole hours appear in neither.
		popUp.TotalTime.text = StringText(finishValue.Minutes) + ":" + StringText(finishValue.Seconds);
		popUp.GoldAmount.text = GoldAmount.ToString();
		popUp.ExpAmount.text = ExpAmount.ToString();
		popUp.Harvest.GetComponent<BoxCollider>().enabled = true;
		NGUITools.BringForward(popUp.gameObject);

		yield return new WaitForSeconds(2f);

		// Unity's null check is also true once the object has been destroyed during the wait.
		if (popUp != null)
		{
			TweenScale.Begin(popUp.gameObject, 0.5f, Vector3.one * 1.1f);
			TweenAlpha.Begin(popUp.gameObject, 0.5f, 0f);
			yield return new WaitForSeconds(0.6f);
		}

		// Despawns only if the popup is still active, so a popup already recycled elsewhere is not
		// despawned twice. A newer popup stays the one the next tap fades.
		if (popUp != null && popUp.gameObject.activeInHierarchy)
		{
			PoolManager.Pools["HudText"].Despawn(popUp.transform);
			if (_LastPopUp == popUp.gameObject) _LastPopUp = null;
		}
	}

	/// <summary>
	/// Subtracts up from the hit normal and compares the result with fixed vectors. A west face,
	/// normal (-1,0,0), gives (-1,-1,0), and a top face gives zero. Unity's Vector3 equality allows
	/// only a tiny tolerance, so tilted normals return None.
	/// </summary>
	public _BoxFace BoxFace(RaycastHit hitinfo)
	{
		Vector3 face = hitinfo.normal - Vector3.up;

		if (face == new Vector3(0f, -1f, -1f)) return _BoxFace.South;
		if (face == new Vector3(0f, -1f, 1f)) return _BoxFace.North;
		if (face == new Vector3(0f, 0f, 0f)) return _BoxFace.Up;
		if (face == new Vector3(1f, 1f, 1f)) return _BoxFace.Down;
		if (face == new Vector3(-1f, -1f, 0f)) return _BoxFace.West;
		if (face == new Vector3(1f, -1f, 0f)) return _BoxFace.East;
		return _BoxFace.None;
	}

	/// <summary>
	/// First the hit layer is classified: 8, 9 and 11 are placeable surfaces, and 18 is a
	/// selectable block, handled only in idle mode. Then the active slot's item is placed, but only
	/// when all placement conditions hold. Taps that hit nothing do nothing.
	/// </summary>
	private void OnSimpleTap(Gesture gesture)
	{
		Ray ray = GamePlayLogic.Instance.GameCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit))
		{
			return;
		}

		bool canPlace = false;
		switch (hit.transform.gameObject.layer)
		{
			case 8:
			case 9:
			case 11:
				canPlace = true;
				break;
			case 18:
				if (GUILogics.Instance.GameMode == GUILogics._GameMode.InIdleMode)
				{
					LastObject = hit.transform.gameObject;
					// A block being harvested shows its diamond display instead of the info popup.
					if (LastObject.GetComponent<CreateTimer>() == null)
					{
						PickedObjectIndicator(LastObject);
					}
					else
					{
						StartCoroutine(LastObject.GetComponent<CreateTimer>().DisplayDiamond());
					}
				}
				break;
			default:
				canPlace = false;
				break;
		}

		// Placement needs a placeable layer, edit mode, a selected slot and that slot's icon
		// active.
		if (!canPlace || GUILogics.Instance.GameMode != GUILogics._GameMode.InEditMode || GUILogics.Instance.GetLastInfo == null || !GUILogics.Instance.GetLastInfo.ActivateIcon)
		{
			return;
		}

		// The map is flagged as changed before any branch runs, including those that end in an
		// error.
		GamePlayLogic.Instance.MapChange = true;
		string slotArt = GUILogics.Instance.GetLastInfo.SlotArt;
		PlayAudio("ObjectSelect", hit.point);
		SaveSystem saveSystem = DatabaseController.Instance.GetSaveSystem;
		GameObject placed = null;

		switch (GUILogics.Instance.GetLastInfo.SlotType)
		{
			case InventoryInfo._SlotType.ShopItem:
				// Shop items need a free worker. They spawn as the slotArt + "_FAKE" object at the
				// grid box nearest the hit, and BuildScript then works on them.
				if (saveSystem.DyMaxWorker > 0)
				{
					placed = GUILogics.Instance.SetObject(slotArt + "_FAKE", "Turrets", GamePlayLogic.Instance.GetGrid.NearestBoxW(hit.point), GamePlayLogic.Instance.PlayerOWN);
					placed.GetComponent<BuildScript>().TempGameObject = placed;
					placed.GetComponent<BuildScript>().BeingWorked(slotArt + "_FAKE");
					// Updates the pathfinding graph over the new collider's bounds with no delay.
					Pathfinding.GraphUpdateObject graphUpdate = new Pathfinding.GraphUpdateObject(placed.GetComponent<BoxCollider>().bounds);
					GamePlayLogic.Instance.GetPath.UpdateGraphs(graphUpdate, 0f);
					GUILogics.Instance.GetLastInfo.DecreaseAmount();
				}
				else
				{
					PlayAudio("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition);
					// Shows the worker count, placed at the collider the UI camera last hit.
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Build_Mode", "[ff0000]", saveSystem.DyMaxWorker, UICamera.lastHit.collider.transform.localPosition, 0f));
				}
				break;

			case InventoryInfo._SlotType.Turret:
				// Needs a free cell and DyPopCap not above Level. Take Level 5 with DyPopCap 5 on
				// a free cell: the turret is placed and DyPopCap grows by PopRequired. DyPopCap 6
				// gives "MAX", and an occupied cell with DyPopCap 3 gives "Blocked".
				if (!GUILogics.Instance.GetGridData.OccupiedPosition.Contains(GamePlayLogic.Instance.GetGrid.NearestBoxW(hit.point)) && saveSystem.DyPopCap <= saveSystem.Level)
				{
					string inventoryString = GUILogics.Instance.GetLastInfo.InventoryString;
					// '|'-separated fields: 0 is the ID, 1 the prefab name, 3 the level and 4 the
					// kill count; Convert.ToInt32 throws on a non-numeric field.
					string[] turretData = inventoryString.Split('|');
					placed = GUILogics.Instance.SetObject(turretData[1], "Turrets", GamePlayLogic.Instance.GetGrid.NearestBoxW(hit.point), GamePlayLogic.Instance.PlayerOWN);

					TurretAI turret = placed.GetComponent<TurretAI>();
					saveSystem.DyPopCap = saveSystem.DyPopCap + turret.PopRequired;
					turret.TurretLevel = System.Convert.ToInt32(turretData[3]);
					turret.CurrentKill = System.Convert.ToInt32(turretData[4]);
					turret.TurretID = System.Convert.ToInt32(turretData[0]);
					// The string SaveTurrets returns is stored on the turret.
					turret.TurretString = saveSystem.SaveTurrets(turret.TurretID, turret.IconString, turret.TurretLevel, turret.CurrentKill, placed.transform.position, placed);
					turret.SetAsEditMode();

					Pathfinding.GraphUpdateObject graphUpdate = new Pathfinding.GraphUpdateObject(placed.GetComponent<BoxCollider>().bounds);
					GamePlayLogic.Instance.GetPath.UpdateGraphs(graphUpdate, 0f);
					saveSystem.EquiptList.Remove(inventoryString);
					GUILogics.Instance.GetLastInfo.DecreaseAmount();
					WaveSet.Instance.EnableOnScreenButtons();
				}
				else if (saveSystem.DyPopCap >= saveSystem.Level)
				{
					Vector3 viewportPoint = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(hit.point);
					PlayAudio("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition);
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Turrets", "[ff0000]MAX", -1, GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(viewportPoint), 0f));
				}
				else
				{
					Vector3 viewportPoint = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(hit.point);
					PlayAudio("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition);
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Cancel", "[ff0000]Blocked", -1, GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(viewportPoint), 0f));
				}
				break;

			case InventoryInfo._SlotType.Wall:
				// A north face puts the wall at z + 2, and the other side faces shift x or z
				// likewise. Up and Down keep the nearest grid position, and None moves it 2 units
				// down.
				Vector3 wallPosition = GamePlayLogic.Instance.GetGrid.NearestBoxW(hit.point);
				switch (BoxFace(hit))
				{
					case _BoxFace.North:
						wallPosition = new Vector3(wallPosition.x, wallPosition.y, wallPosition.z + 2f);
						break;
					case _BoxFace.South:
						wallPosition = new Vector3(wallPosition.x, wallPosition.y, wallPosition.z - 2f);
						break;
					case _BoxFace.East:
						wallPosition = new Vector3(wallPosition.x + 2f, wallPosition.y, wallPosition.z);
						break;
					case _BoxFace.West:
						wallPosition = new Vector3(wallPosition.x - 2f, wallPosition.y, wallPosition.z);
						break;
					case _BoxFace.Up:
					case _BoxFace.Down:
						break;
					case _BoxFace.None:
						wallPosition = new Vector3(wallPosition.x, wallPosition.y - 2f, wallPosition.z);
						break;
				}

				if (!GUILogics.Instance.GetGridData.OccupiedPosition.Contains(wallPosition))
				{
					PlayAudio("ObjectSelect", wallPosition);
					GameObject wall = GUILogics.Instance.SetObject(slotArt, "BlockMaps", wallPosition, GamePlayLogic.Instance.PlayerOWNBlocks);
					wall.transform.parent = GamePlayLogic.Instance.PlayerOWNBlocks;
					GUILogics.Instance.GetLastInfo.DecreaseAmount();
				}
				else
				{
					Vector3 viewportPoint = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(hit.point);
					PlayAudio("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition);
					GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Cancel", "[ff0000]Blocked", -1, GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(viewportPoint), 0f));
				}
				break;
		}
	}

	/// <summary>
	/// Removing the handler from the static event stops taps from reaching this component after
	/// teardown.
	/// </summary>
	private void OnDestroy()
	{
		UnRegisterTouchEvent();
		Instance = null;
		Destroy(this);
	}

	/// <summary>
	/// Quitting runs the same teardown as OnDestroy.
	/// </summary>
	private void OnApplicationQuit()
	{
		UnRegisterTouchEvent();
		Instance = null;
		Destroy(this);
	}
}
