using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// The game scene's interface state: which mode the player is in, the open pop-ups, the selected
/// inventory slot and the occupied grid cells. It also spawns the floating reward texts, the mount
/// button, the mail rows and the timers that other scripts ask for.
/// </summary>
public class GUILogics : MonoBehaviour {

	public static GUILogics Instance;

	public enum _GameMode {
		InIdleMode,
		InBattleMode,
		InMountTurret,
		InEditMode,
		InInventoryMode,
		InShopMode,
	}

	public _GameMode GameMode = _GameMode.InIdleMode;

	// Loading overlay, holds a GUIBlockerContainer
	public GameObject GUIBlocker;
	// The pop-ups that are open now (RawPopUp, BlockTimers); the camera stays still while any is
	public List<GameObject> UIManager = new List<GameObject>();

	// The slot whose item is placed by the next tap in edit mode, and its highlighted button
	public InventoryInfo GetLastInfo;
	public UISprite ActiveButton;
	public string ActiveSpriteName = "Block_Blue";

	// The last Visit button pressed on a friend's profile
	public GameObject LastButton;
	// The turret info pop-up shown now
	public GameObject TurretInfoPanel;
	public TurretPopup SellUI;
	// The camera rotator, held still while a turret is dragged
	public SimpleMouseRotator GetRotator;
	// Parent of the mail rows, holds a UIGrid
	public GameObject MailParent;

	public GridData GetGridData = new GridData();

	// Prefabs of the "HudText" pool
	public string PopRewardPrefab = "PopReward";
	public string MountPrefab = "MountButton";
	public string MailPrefab = "MailEntry";
	// How far and how long a reward text floats before it is despawned
	public float PopRise = 60f;
	public float PopTime = 1.5f;

	MountSender LastMount;

	public bool GUIOpen {
		get {
			UIManager.RemoveAll(go => go == null);
			return UIManager.Count > 0;
		}
	}

	void Awake(){
		Instance = this;
	}

	void OnDestroy(){
		if(Instance == this){
			Instance = null;
		}
	}

	/// <summary>
	/// Shows sprite and text (followed by the amount unless it is -1) floating up at position,
	/// after delay seconds. A text of exactly "+" or "-" also pays or takes the amount of what the
	/// sprite names: "Build_Mode" workers, "Icon_Exp" experience, "Coin_001" or "Gold" gold,
	/// "Diamond" diamonds, and "Raw ..." blocks into the inventory ("+" only).
	/// </summary>
	public IEnumerator GivePopReward(string sprite, string text, int amount, Vector3 position, float delay = 0f){
		ApplyReward(sprite, text, amount);

		if(delay > 0f){
			yield return new WaitForSeconds(delay);
		}

		Transform pop = PoolManager.Pools["HudText"].Spawn(PopRewardPrefab);
		pop.localPosition = position;
		pop.localScale = Vector3.one;

		UISprite icon = pop.GetComponentInChildren<UISprite>();
		if(icon != null){
			icon.spriteName = sprite;
		}
		UILabel label = pop.GetComponentInChildren<UILabel>();
		if(label != null){
			label.text = amount == -1 ? text : text + amount;
		}

		TweenAlpha.Begin(pop.gameObject, 0.2f, 1f);
		pop.DOLocalMoveY(position.y + PopRise, PopTime);
		PoolManager.Pools["HudText"].Despawn(pop, PopTime);

		yield return new WaitForSeconds(PopTime - 0.3f);
		TweenAlpha.Begin(pop.gameObject, 0.3f, 0f);
	}

	void ApplyReward(string sprite, string text, int amount){
		if(sprite == null || amount < 0 || (text != "+" && text != "-") || DatabaseController.Instance == null){
			return;
		}
		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		int change = text == "+" ? amount : -amount;

		switch(sprite){
			case "Build_Mode":
				// Workers are counted again on every load, so they are not saved here.
				save.DyMaxWorker += change;
				return;
			case "Icon_Exp":
				save.XP += change;
				break;
			case "Coin_001":
			case "Gold":
				save.GoldAmount += change;
				break;
			case "Diamond":
				save.DiamondAmount += change;
				break;
			default:
				// SendToInventory saves by itself.
				if(change > 0 && sprite.StartsWith("Raw ")){
					Inventory.Instance.SendToInventory(sprite, change, InventoryInfo._SlotType.Material, null);
				}
				return;
		}
		save.SaveAll();
	}

	/// <summary>
	/// Shows an error text alone in the middle of the interface.
	/// </summary>
	public void DisplayErrorPopText(string sprite, string text){
		StartCoroutine(GivePopReward(sprite, text, -1, Vector3.zero, 0f));
	}

	/// <summary>
	/// Spawns prefab from pool at the world position, under parent.
	/// </summary>
	public GameObject SetObject(string prefab, string pool, Vector3 position, Transform parent){
		return PoolManager.Pools[pool].Spawn(prefab, position, Quaternion.identity, parent).gameObject;
	}

	/// <summary>
	/// Called after every slot tap. A slot that has just been made active becomes the one the next
	/// tap on the map places, and its button is highlighted; the slot selected before is let go.
	/// </summary>
	public void PlaceObject(InventoryInfo info){
		if(!info.ActivateIcon){
			return;
		}

		if(GetLastInfo != null && GetLastInfo != info){
			GetLastInfo.ActivateIcon = false;
		}
		if(ActiveButton != null){
			ActiveButton.spriteName = "Block_Orange";
		}

		GetLastInfo = info;
		UISprite button = info.GetComponent<UISprite>();
		if(button != null){
			ActiveButton = button;
			ActiveButton.spriteName = ActiveSpriteName;
		}
	}

	/// <summary>
	/// Shows the mount button over turret; pressing it mounts the turret (MountSender.Mount). A
	/// button still shown is moved to the new turret instead of spawning another.
	/// </summary>
	public void MountGUI(MountSender sender, TurretAI turret){
		if(sender == null){
			if(LastMount != null && LastMount.gameObject.activeInHierarchy){
				sender = LastMount;
			}
			else{
				Transform spawned = PoolManager.Pools["HudText"].Spawn(MountPrefab);
				sender = spawned.GetComponentInChildren<MountSender>();
				if(sender.DisableTransform == null){
					sender.DisableTransform = spawned;
				}
			}
		}
		sender.SetTurret = turret;
		LastMount = sender;

		Transform hud = sender.DisableTransform != null ? sender.DisableTransform : sender.transform;
		Vector3 viewportPoint = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(turret.transform.position);
		hud.position = GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(viewportPoint);

		UIFollowTarget follow = hud.GetComponent<UIFollowTarget>();
		if(follow != null){
			follow.target = turret.transform;
			follow.gameCamera = GamePlayLogic.Instance.GameCamera;
			follow.uiCamera = GamePlayLogic.Instance.GuiCamera;
		}
	}

	/// <summary>
	/// The mounted turret's unmount button: gives the camera and the controls back.
	/// </summary>
	public void UnmountTurret(){
		TurretAI turret = DatabaseController.Instance.GetSaveSystem.HoldTurretAI;
		if(turret != null){
			turret.TurretIsUnmounted();
		}
	}

	/// <summary>
	/// The visit's Home button: the player's own island loads again from the record.
	/// </summary>
	public void ReturnHome(){
		TweenAlpha.Begin(GUIBlocker, 0.3f, 1f);
		DatabaseController.Instance.StartCoroutine(DatabaseController.Instance.LoadNewScene(1, GUIBlocker.GetComponent<GUIBlockerContainer>().LoadingText));
	}

	/// <summary>
	/// Sends message to sender once the server time reaches finish.
	/// </summary>
	public void CreateTimeManager(GameObject sender, string message, DateTime finish){
		GameObject holder = new GameObject("TimeManager " + message);
		TimerControl timer = holder.AddComponent<TimerControl>();
		timer.SenderObject = sender;
		timer.SenderMessage = message;
		timer.FinishTimeStamp = finish;
		timer.StartTime();
	}

	/// <summary>
	/// Adds one row to the mail list, named by the mail id (DeleteMail finds the mail by that
	/// name). A mail already listed is not added twice. A mail with a reward is a gift.
	/// </summary>
	public void CreateMailEntry(string mailId, string facebookId, string from, string subject, string body, Dictionary<string, object> reward){
		foreach(Transform row in MailParent.transform){
			if(row.name == mailId){
				return;
			}
		}

		Transform spawned = PoolManager.Pools["HudText"].Spawn(MailPrefab);
		spawned.parent = MailParent.transform;
		spawned.localScale = Vector3.one;
		spawned.name = mailId;

		Messenger mail = spawned.GetComponent<Messenger>();
		mail.From.text = from;
		mail.Subject.text = subject;
		mail.MessageBody = body;
		mail.HasBody = !string.IsNullOrEmpty(body);
		mail.AlreadyOpen = false;
		mail.ContentGift = reward != null ? reward : new Dictionary<string, object>();
		mail.MessageType = mail.ContentGift.Count > 0 ? Messenger._MessageType.Gift : Messenger._MessageType.Mail;
		if(mail.MailType != null){
			mail.MailType.spriteName = mail.MessageType.ToString();
		}
		// A reused row may have been greyed out when its last mail was opened.
		mail.OpenMessageButton.GetComponent<BoxCollider>().enabled = true;
		mail.OpenMessageButton.GetComponent<UISprite>().color = Color.white;

		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		save.DyMail++;
		// The mail button is hidden while there is no mail, so it is shown before its count is set.
		NGUITools.SetActive(GuiLabels.Instance.MailGO, true);
		GuiLabels.Instance.MailGO.GetComponentInChildren<UILabel>().text = save.DyMail.ToString();
		MailParent.GetComponent<UIGrid>().repositionNow = true;
	}
}
