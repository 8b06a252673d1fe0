/*
 * Builds the island scene from code, for the player's own island or, in visit mode, for a
 * friend's. Island makes the ground, raw blocks and castle, then the camera rig and the UI camera,
 * and wires pathfinding, GamePlayLogic, GUILogics and the GameController's WaveSet and
 * UITransitions to what it made. A visit stops there with a Home button. The player's island goes
 * on to sounds, waves, spawn points and the panels, and each helper stores its widgets on
 * GuiLabels or on the script that owns them. Order matters: Hud sets the achievements button that
 * AchievementPanel and Tutorial hook into, and Behind runs only once the panels exist.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using PathologicalGames;

// Scene 1, the player's island, and scene 2, a friend's island: what they and their prefabs hold for the scripts.
public static class IslandScene
{
	/// <summary>
	/// The game camera's culling mask leaves out this layer together with SceneKit.UILayer, so the
	/// island camera does not draw anything placed on it, such as the mount panel's root.
	/// </summary>
	public const int HiddenUILayer = 27;

	// The raw blocks, named as ObjectInteraction reads them; each name is unique, since DestroyBlock and BlockTimer keep blocks by name.
	static readonly string[] RawBlocks = { "Raw Wood 1", "Raw Wood 2", "Raw Bush 1", "Raw Dirt 1", "Raw Dirt 2", "Raw Sand 1", "Raw Water 1", "Raw Stone 1", "Raw Gold 1", "Raw Iron" };
	/// <summary>
	/// Paired by index with RawBlocks. World loops over RawBlocks.Length and indexes this array
	/// with the same counter, so it needs at least as many entries. Every place sits at y 1 and
	/// within 14 of the centre, inside the 42-wide ground, which spans -21 to 21.
	/// </summary>
	static readonly Vector3[] RawPlaces = { new Vector3(8, 1, 8), new Vector3(-8, 1, 8), new Vector3(8, 1, -8), new Vector3(-8, 1, -8), new Vector3(12, 1, 0),
		new Vector3(-12, 1, 0), new Vector3(0, 1, 12), new Vector3(0, 1, -12), new Vector3(14, 1, 14), new Vector3(-14, 1, -14) };

	/// <summary>
	/// The player's own island: the full path through Island, with sounds, waves and every panel.
	/// </summary>
	public static void Build() { Island(false); }

	/// <summary>The friend's island: the same ground, cameras and pools; GamePlayLogic puts the friend's blocks and turrets on it.</summary>
	public static void BuildVisit() { Island(true); }

	/// <summary>
	/// Shared steps come first, then visit decides between the short visiting set-up and the full
	/// interface.
	/// </summary>
	static void Island(bool visit)
	{
		// World runs before the cameras because the heart it returns is handed to GamePlayLogic
		// and holds the HeartArea below.
		Transform heart = World();
		// CameraRig must run before Hud and AchievementPanel: Hud reads CameraLimits from the
		// camera's parent, and AchievementPanel looks the rig up by name.
		Camera gameCamera = CameraRig();
		Camera guiCamera = SceneKit.UIRoot("UI Root");
		// A camera with a higher depth renders later, so the interface draws over any camera left
		// at a lower depth.
		guiCamera.depth = 1;
		Transform ui = guiCamera.transform;
		IslandPrefabs.Build(ui, visit);

		AstarPath path = IslandPrefabs.Node<AstarPath>("AstarPath", null);
		// The 2-unit node size matches the 2 by 2 footprint of the raw blocks' boxes and the
		// grid's even-numbered cells.
		path.nodeSize = 2;
		// Each layer becomes one bit of the mask. The ground layer is left out, so the ground
		// itself is walkable while turrets, walls, the castle, raw blocks and buildings block
		// paths.
		path.obstacleLayers = (1 << IslandPrefabs.TurretLayer) | (1 << IslandPrefabs.WallLayer) | (1 << IslandPrefabs.CastleLayer) | (1 << IslandPrefabs.RawLayer) | (1 << IslandPrefabs.BuildingLayer);

		GamePlayLogic play = IslandPrefabs.Node<GamePlayLogic>("GamePlayLogic", null);
		play.GameCamera = gameCamera;
		play.GuiCamera = guiCamera;
		play.GetPath = path;
		// Boxes centred on even x and z, as the path grid's cells, with their floor on the ground (y 0).
		play.GetGrid.Origin = new Vector3(1, 0, 1);
		// Both holders are scene-root nodes that GamePlayLogic keeps as parents for the player's
		// objects and blocks.
		play.PlayerOWN = IslandPrefabs.Node("PlayerOWN", null).transform;
		play.PlayerOWNBlocks = IslandPrefabs.Node("PlayerOWNBlocks", null).transform;
		play.HeartOfIsland = heart;
		play.GameGUI = IslandPrefabs.Node<UIPanel>("GameGUI", ui).gameObject;

		GUILogics logics = IslandPrefabs.Node<GUILogics>("GUILogics", null);
		logics.GUIBlocker = Blocker(ui);
		// The camera's parent is the rig, where CameraRig adds SimpleMouseRotator; if the camera
		// were moved under another object, this lookup would return null.
		logics.GetRotator = gameCamera.transform.parent.GetComponent<SimpleMouseRotator>();

		GameObject controller = IslandPrefabs.Node("GameController", null);
		// WaveSet and UITransitions share the GameController object, and the helpers below wire
		// its buttons to both.
		WaveSet waves = controller.AddComponent<WaveSet>();
		UITransitions transitions = controller.AddComponent<UITransitions>();
		// HeartArea is a child of the island's heart, so it follows the castle, and it starts
		// hidden until UITransitions shows it.
		transitions.HeartArea = IslandPrefabs.Node("HeartArea", heart);
		transitions.HeartArea.SetActive(false);

		IslandPrefabs.Node<CameraEffectsAI>("CameraEffectsAI", null);
		// myAudioMaster goes on the object that already carries the AudioSource, and Sounds later
		// uses that object for the music and as the parent of the effect sources.
		myAudioMaster master = IslandPrefabs.Node<AudioSource>("myAudioMaster", null).gameObject.AddComponent<myAudioMaster>();

		if (visit)
		{
			// An empty array rather than null: a friend's island has no wave buttons, but WaveSet
			// still gets a list of length zero.
			waves.OnScreenButtons = new BoxCollider[0];
			// In a visit the turret interface is a plain node; MountPanel's hidden-layer panel is
			// built only for the player's island.
			play.TurretGUI = IslandPrefabs.Node("TurretGUI", ui);
			SceneKit.Button("Button_Home", play.GameGUI.transform, logics, "ReturnHome");
			Behind(ui);
			// This return also skips the mail-grid move at the end, whose MailParent is set only
			// by SocialPanels, which a visit never runs.
			return;
		}

		Sounds(master.gameObject);
		IslandPrefabs.Node<ObjectInteraction>("ObjectInteraction", null);
		IslandPrefabs.Node<CraftDatabase>("CraftDatabase", null);
		waves.Waves = Waves();
		waves.SpawnPoints = new Transform[4];
		// The four corners of the ground: i 0 gives (-18, 1, -18), 1 gives (-18, 1, 18), 2 gives
		// (18, 1, -18) and 3 gives (18, 1, 18), each 3 units inside the ground's edge.
		for (int i = 0; i < 4; i++) waves.SpawnPoints[i] = IslandPrefabs.Empty("SpawnPoint" + (i + 1), null, new Vector3(i < 2 ? -18 : 18, 1, i % 2 == 0 ? -18 : 18));

		GuiLabels labels = IslandPrefabs.Node<GuiLabels>("GuiLabels", null);
		// Hud fills labels.TopAchievementButton, which AchievementPanel and Tutorial add click
		// handlers to, so it has to come before them.
		Hud(play.GameGUI.transform, labels, waves, transitions, gameCamera.transform.parent.GetComponent<CameraLimits>());
		Stats(play.GameGUI.transform, labels);
		// InventoryPanel returns its sell pop-up, which GUILogics keeps as SellUI.
		logics.SellUI = InventoryPanel(ui, transitions);
		CraftPanel(ui, labels);
		ShopPanel(ui, labels, transitions);
		SocialPanels(ui, labels, logics);
		// The mount panel replaces the plain TurretGUI reference in GamePlayLogic with the full
		// panel and its ammo clips.
		play.TurretGUI = MountPanel(ui, labels, logics);
		AchievementPanel(ui, labels);
		Tutorial(ui, labels);
		// Behind runs after every panel exists, so each one is pushed back; the mail grid is
		// placed after it so its z is not shifted again.
		Behind(ui);
		// The mail rows stack down from their grid, in front of the panels like the pop-ups.
		Vector3 grid = logics.MailParent.transform.position;
		// x and y stay where the grid is; only the world z is set, which overrides the +2 the
		// grid's panel got from Behind.
		logics.MailParent.transform.position = new Vector3(grid.x, grid.y, 1);
	}

	// The panels go back to z 2, behind the pooled pop-ups (z 1), so a click finds a pop-up first.
	static void Behind(Transform ui)
	{
		// Iterating a Transform visits only its direct children, so each panel moves together with
		// its contents; objects carrying a SpawnPool stay at their z.
		foreach (Transform child in ui)
			if (child.GetComponent<SpawnPool>() == null) child.localPosition += new Vector3(0, 0, 2);
	}

	// ---- the world ----

	// The ground, the raw blocks and the castle; returns the island's heart, where monsters go.
	static Transform World()
	{
		GameObject ground = IslandPrefabs.Node("Ground", null);
		ground.layer = IslandPrefabs.GroundLayer;
		// At y -1 with a 2-high box, the ground's top face lies at y 0, where the grid's box
		// floors sit.
		ground.transform.position = new Vector3(0, -1, 0);
		// 42 wide on x and z, so the ground spans -21 to 21 and covers the spawn corners at ±18.
		ground.AddComponent<BoxCollider>().size = new Vector3(42, 2, 42);
		ground.AddComponent<MeshRenderer>();

		// Raw blocks are flat in their model (scale y 0.1, as HammerAI squashes them) and a box high on the ground.
		for (int i = 0; i < RawBlocks.Length; i++)
		{
			GameObject raw = IslandPrefabs.Node(RawBlocks[i], null);
			raw.layer = IslandPrefabs.RawLayer;
			raw.transform.position = RawPlaces[i];
			// The box below is scaled with the object: its local size (2, 20, 2) times the scale
			// (1, 0.1, 1) gives a 2-unit cube, which spans y 0 to 2 around the block's y of 1.
			raw.transform.localScale = new Vector3(1, 0.1f, 1);
			raw.AddComponent<BoxCollider>().size = new Vector3(2, 20, 2);
			raw.AddComponent<MeshRenderer>();
		}

		// The castle at the island's heart: its body, then ten heart icons that go out as it loses health.
		GameObject body = IslandPrefabs.Node("Castle", null);
		body.layer = IslandPrefabs.CastleLayer;
		BoxCollider box = body.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 2, 0);
		// Relative to the castle's origin, the box spans 3 units to each side on x and z and from
		// 0 to 4 in height.
		box.size = new Vector3(6, 4, 6);
		// Targetable makes the castle something monsters can aim at, alongside the CastleScript
		// added next.
		body.AddComponent<Targetable>();
		CastleScript castle = body.AddComponent<CastleScript>();
		castle.NormalMat = new Material { name = "Normal" };
		castle.HitMat = new Material { name = "Hit" };
		castle.BrokeParent = IslandPrefabs.Node("Broken", body.transform).transform;
		// The hearts hang 5 units above the castle's origin, over the top of its 4-high box.
		castle.HeartParent = IslandPrefabs.Empty("Hearts", body.transform, new Vector3(0, 5, 0));
		ParticleSystem damage = IslandPrefabs.Node<ParticleSystem>("Particle_HeartDamage", castle.HeartParent);
		ParticleSystem heal = IslandPrefabs.Node<ParticleSystem>("Particle_HeartHeal", castle.HeartParent);
		// Eleven renderers: index 0 is the castle body itself, and indices 1 to 10 are the ten
		// heart icons filled by the loop below.
		castle.MeshRend = new MeshRenderer[11];
		castle.MeshRend[0] = body.AddComponent<MeshRenderer>();
		for (int i = 1; i <= 10; i++)
		{
			castle.MeshRend[i] = IslandPrefabs.Node<MeshRenderer>("Heart" + i, castle.HeartParent);
			// Each heart gets its own HeartRender, but all ten share the same damage and heal
			// particle systems.
			HeartRender render = castle.MeshRend[i].gameObject.AddComponent<HeartRender>();
			render.Damage = damage;
			render.Heal = heal;
		}
		// The heart is an empty point 1 unit above the castle's origin, and it moves with the
		// castle.
		return IslandPrefabs.Empty("HeartOfIsland", body.transform, new Vector3(0, 1, 0));
	}

	/// <summary>
	/// Three waves with rising counts. Wave 0 has 3 zombies and no bats, because a count of 0 is
	/// not added. Wave 1 has 4 zombies and 1 bat. Wave 2 has 5 zombies and 2 bats, and only that
	/// wave ends with a boss.
	/// </summary>
	static System.Collections.Generic.List<WaveSet.Wave> Waves()
	{
		var list = new System.Collections.Generic.List<WaveSet.Wave>();
		int[] zombies = { 3, 4, 5 }, bats = { 0, 1, 2 };
		for (int i = 0; i < 3; i++)
		{
			var wave = new WaveSet.Wave { EndsWithBoss = i == 2 };
			wave.Monsters.Add(new WaveSet.WaveMonster { MonsterName = "Zombie", Amount = zombies[i] });
			// Skipping zero counts keeps a wave from listing a monster that never spawns.
			if (bats[i] > 0) wave.Monsters.Add(new WaveSet.WaveMonster { MonsterName = "Bat", Amount = bats[i] });
			list.Add(wave);
		}
		return list;
	}

	// The island camera (tagged MainCamera) on a rig that CameraLimits moves and SimpleMouseRotator turns, under an orbit that
	// looks down on the island from 40 units. TurretAI takes the camera from the rig to a turret's mount and back.
	static Camera CameraRig()
	{
		Transform target = IslandPrefabs.Node("CamTarget", null).transform;
		GameObject orbitRoot = IslandPrefabs.Node("CameraOrbit", null);
		orbitRoot.transform.rotation = Quaternion.Euler(45, 0, 0);
		// A 45 degree pitch gives a forward of about (0, -0.71, 0.71), so stepping back 40 units
		// puts the orbit near (0, 28.3, -28.3) from the target, which matches the distance set
		// below.
		orbitRoot.transform.position = target.position - orbitRoot.transform.forward * 40;
		SmoothCameraOrbit orbit = orbitRoot.AddComponent<SmoothCameraOrbit>();
		orbit.target = target;
		orbit.distance = 40;
		// The zoom runs between 20 and 60 units, starting at 40. A yMinLimit of 20 keeps the view
		// from dropping below 20 degrees, and autoRotate 0 leaves the orbit still.
		orbit.minDistance = 20;
		orbit.maxDistance = 60;
		orbit.yMinLimit = 20;
		orbit.autoRotate = 0;

		GameObject rig = IslandPrefabs.Node("CameraRig", orbitRoot.transform);
		// The blur is added but switched off, ready for scripts to enable it.
		rig.AddComponent<CameraMotionBlur>().enabled = false;
		CameraLimits limits = rig.AddComponent<CameraLimits>();
		limits.GetIdleCamAnim = IslandPrefabs.Node<CameraPathAnimator>("IdleCamPath", null);
		limits.GetLossCamAnim = IslandPrefabs.Node<CameraPathAnimator>("LossCamPath", null);
		limits.MinX = -20; limits.MaxX = 20;
		limits.MinY = 10; limits.MaxY = 50;
		// The rig is held to x -20 to 20, height 10 to 50 and z -50 to 10. The z range reaches
		// further back than forward, since the camera looks in from the negative-z side.
		limits.MinZ = -50; limits.MaxZ = 10;
		limits.speed = 10;
		limits.ZoomRate = 2;
		// Sends StopIdlePath to CameraLimits on this object.
		rig.AddComponent<SimpleMouseRotator>();

		// The camera is a child of the rig, which is why Island reaches CameraLimits and
		// SimpleMouseRotator through gameCamera.transform.parent.
		Camera cam = IslandPrefabs.Node<Camera>("GameCamera", rig.transform);
		cam.tag = "MainCamera";
		// The complement of the two layer bits: the camera draws every layer except the interface
		// layer and the hidden one.
		cam.cullingMask = ~((1 << SceneKit.UILayer) | (1 << HiddenUILayer));
		limits.GetMouseLook = cam.gameObject.AddComponent<CPEMouseLook>();
		return cam;
	}

	// The island's sounds: Tellaren's ResourceEngine (kept across scenes, made before the sounds that ask it) finds each clip by key
	// in its "Audio" group; the clips are blanks. The music is myAudioMaster's own source (its CurrentMusic), the effects join its SoundFX.
	static void Sounds(GameObject master)
	{
		// keys[0] is the music and the rest are effects; the loops below depend on that split.
		string[] keys = { "IslandTheme", "Click", "Wind" };
		var audio = new Tellaren.ResourceGroup { key = "Audio" };
		foreach (string key in keys)
		{
			// Each key is stored under the same path it is registered with, "Sounds/" plus the
			// key, so a lookup by key reaches that clip.
			audio.resources.Add(new Tellaren.Resource { key = key, path = "Sounds/" + key });
			Resources.Register("Sounds/" + key, new AudioClip { name = key });
		}
		var storage = ScriptableObject.CreateInstance<Tellaren.ResourceStorage>();
		storage.groups.Add(audio);
		// The storage is handed to the engine through SceneKit.Set under the member name _storage.
		SceneKit.Set(IslandPrefabs.Node<Tellaren.ResourceEngine>("ResourceEngine", null), "_storage", storage);

		AddSFXToAudio music = master.AddComponent<AddSFXToAudio>();
		music.BundleID = keys[0];
		// The music goes on the master's own object, using the AudioSource that Island's
		// myAudioMaster node carries.
		music.SoundType = AddSFXToAudio._SoundType.BGM;
		for (int i = 1; i < keys.Length; i++)
			IslandPrefabs.Node<AudioSource>("Sound_" + keys[i], master.transform).gameObject.AddComponent<AddSFXToAudio>().BundleID = keys[i];
	}

	// ---- the interface ----

	static UILabel Label(string name, Transform parent) { return IslandPrefabs.Node<UILabel>(name, parent); }
	static UISprite Sprite(string name, Transform parent) { return IslandPrefabs.Node<UISprite>(name, parent); }

	// A button that calls DatabaseController, which the launch scene keeps.
	static UIButton DatabaseButton(string name, Transform parent, string method)
	{
		// DatabaseController.Instance is read when the button is made, not when it is clicked, so
		// the controller has to exist when the island is built.
		return SceneKit.Button(name, parent, DatabaseController.Instance, method);
	}

	static GameObject Blocker(Transform ui)
	{
		UIPanel panel = IslandPrefabs.Node<UIPanel>("GUIBlocker", ui);
		// A zero alpha hides the whole blocker panel while its labels stay in place for
		// GUIBlockerContainer.
		panel.alpha = 0;
		GUIBlockerContainer blocker = panel.gameObject.AddComponent<GUIBlockerContainer>();
		Sprite("Sprite_Blocker", panel.transform).gameObject.SetActive(false);
		blocker.LoadingText = Label("Label_Loading", panel.transform);
		blocker.TipText = Label("Label_Tip", panel.transform);
		return panel.gameObject;
	}

	// The on-screen buttons in WaveSet's order (5 picks a turret, 8 leaves edit mode); their bar is the group the tutorial greys out.
	static void Hud(Transform hud, GuiLabels labels, WaveSet waves, UITransitions transitions, CameraLimits limits)
	{
		Transform bar = IslandPrefabs.Node("HUD_Buttons", hud).transform;
		labels.TutObjecGroup = bar;
		UIButton[] b = {
			SceneKit.Button("Button_Battle", bar, waves, "StartWave"),
			SceneKit.Button("Button_Inventory", bar, transitions, "InventoryWindow"),
			SceneKit.Button("Button_Craft", bar, null, null),
			SceneKit.Button("Button_Shop", bar, transitions, "ShopWindow"),
			DatabaseButton("Button_Social", bar, "GetPlayerMail"),
			SceneKit.Button("Button_PickTurret", bar, null, null),
			SceneKit.Button("Button_Achievements", bar, null, null),
			SceneKit.Button("Button_EditModeOn", bar, transitions, "SetToEditMode"),
			SceneKit.Button("Button_EditModeOff", bar, transitions, "SetToNonEditMode") };
		// The colliders are stored in the order of b, so adding, removing or reordering buttons
		// moves the indices WaveSet reads.
		waves.OnScreenButtons = new BoxCollider[b.Length];
		for (int i = 0; i < b.Length; i++) waves.OnScreenButtons[i] = b[i].GetComponent<BoxCollider>();
		transitions.EditModeButtonOn = b[7].gameObject;
		transitions.EditModeButtonOff = b[8].gameObject;
		// Only one edit-mode button shows at a time; the off button starts hidden because the
		// island opens outside edit mode.
		b[8].gameObject.SetActive(false);
		labels.TopAchievementButton = b[6].gameObject;
		// The leaderboard button sits on the HUD itself, outside the bar the tutorial greys out.
		labels.TopLeaderBoardButton = SceneKit.Button("Button_LeaderBoard", hud, null, null).gameObject;

		labels.MailGO = SceneKit.Button("Button_Mail", hud, null, null).gameObject;
		Label("Label_MailCount", labels.MailGO.transform);
		// The mail button and its count label stay hidden until there is mail to show.
		labels.MailGO.SetActive(false);

		UISlider zoom = SceneKit.Widget<UISlider>("Slider_Zoom", hud);
		// 0.5 puts the slider halfway; each change calls ZoomCalc on CameraLimits, which keeps the
		// slider as ZoomSlider.
		zoom.value = 0.5f;
		zoom.onChange.Add(new EventDelegate(limits, "ZoomCalc"));
		limits.ZoomSlider = zoom;
	}

	// Life and energy: the bars and the refill timers, whose label groups show while they run.
	static void Stats(Transform hud, GuiLabels labels)
	{
		foreach (string stat in new[] { "Life", "Energy" })
		{
			UIProgressBar bar = IslandPrefabs.Bar("Bar_" + stat, hud, 0, 0);
			ProgressStats shown = bar.gameObject.AddComponent<ProgressStats>();
			shown.StatsBar = bar;
			shown.StatsLabel = Label("Label_" + stat, bar.transform);
			// Each change of the bar calls AdjustStatsCounter, so the label follows the bar's
			// value.
			bar.onChange.Add(new EventDelegate(shown, "AdjustStatsCounter"));

			StatsTimer timer = IslandPrefabs.Node<StatsTimer>(stat + "Timer", hud);
			// The stat's name picks the timer type: "Life" gives LifeTimer, anything else
			// EnergyTimer.
			timer.TimerType = stat == "Life" ? StatsTimer._TimerType.LifeTimer : StatsTimer._TimerType.EnergyTimer;
			// Both timers take 10 minutes and give back 1 point each time they finish.
			timer.FinishMinutes = 10;
			timer.RewardAmount = 1;
			GameObject group = IslandPrefabs.Node(stat + "TimerGroup", hud);
			timer.GetTimerLabel = Label("Label_" + stat + "Timer", group.transform);
			group.SetActive(false);
			// Both bars are kept, but only the life timer is stored on GuiLabels; the energy timer
			// is reached only through its own node.
			if (stat == "Life") { labels.LifeTimer = timer; labels.LifeBar = bar; }
			else labels.EnergyBar = bar;
		}
	}

	// A slot: its button (collider, highlight sprite) and the item's sprite, amount and shop-price groups.
	static InventoryInfo Slot(string name, Transform parent, InventoryInfo._InventoryType type)
	{
		UIButton button = SceneKit.Button(name, parent, null, null);
		InventoryInfo slot = button.gameObject.AddComponent<InventoryInfo>();
		slot.InventoryType = type;
		slot.SlotSprite = Sprite("Sprite_Item", slot.transform);
		slot.InventoryGroup = IslandPrefabs.Node("Group_Amount", slot.transform);
		slot.SlotAmountLabel = Label("Label_Amount", slot.InventoryGroup.transform);
		slot.ShopUI = IslandPrefabs.Node("Group_Shop", slot.transform);
		// A tap calls SetType on the slot's InventoryInfo, set to the type passed in.
		button.onClick.Add(new EventDelegate(slot, "SetType"));
		return slot;
	}

	// Four pages of six inventory slots (InvenotrySlots[page], page 1 shown; index 0 holds none), the loadout, the hammer icons and the sell panel.
	static TurretPopup InventoryPanel(Transform ui, UITransitions transitions)
	{
		Inventory inventory = IslandPrefabs.Node<Inventory>("Panel_Inventory", ui);
		Transform panel = inventory.transform;
		// Five entries for four pages: index 0 is an empty page, so page numbers 1 to 4 index the
		// array directly.
		inventory.InvenotrySlots = new GameObject[5];
		inventory.InvenotrySlots[0] = IslandPrefabs.Node("InventoryPage0", panel);
		inventory.MaterialSlots = new InventoryInfo[24];
		for (int page = 1; page <= 4; page++)
		{
			inventory.InvenotrySlots[page] = IslandPrefabs.Node("InventoryPage" + page, panel);
			for (int i = 0; i < 6; i++)
			{
				InventoryInfo slot = Slot("Slot_" + page + "_" + (i + 1), inventory.InvenotrySlots[page].transform, InventoryInfo._InventoryType.Inventory);
				// Only page 1 starts unlocked; pages 2 to 4 are locked until bought.
				slot.isUnlock = page == 1;
				// The slots run flat across pages: page 3, slot index 2 lands at (3 - 1) * 6 + 2 =
				// 14, and the last slot is 23.
				inventory.MaterialSlots[(page - 1) * 6 + i] = slot;
			}
		}
		inventory.TowerSlots = new InventoryInfo[6];
		Transform loadout = IslandPrefabs.Node("Loadout", panel).transform;
		for (int i = 0; i < 6; i++) inventory.TowerSlots[i] = Slot("Loadout_" + (i + 1), loadout, InventoryInfo._InventoryType.Equiptment);
		inventory.HammerGUI = new GameObject[3];
		for (int i = 0; i < 3; i++) inventory.HammerGUI[i] = Sprite("Sprite_Hammer" + i, panel).gameObject;
		inventory.InvNextButton = SceneKit.Button("Button_NextPage", panel, transitions, "NextInventory").gameObject;
		inventory.InvPreviousButton = SceneKit.Button("Button_PreviousPage", panel, transitions, "PreviousInventory").gameObject;
		inventory.InvNextButton.SetActive(false);
		inventory.InvPreviousButton.SetActive(false);
		// Pages 2 to 4 are parked 10000 units down, off screen, rather than deactivated.
		for (int page = 2; page <= 4; page++) inventory.InvenotrySlots[page].transform.localPosition = new Vector3(0, -10000, 0);

		SwapingUI open = SceneKit.Button("Button_OpenInventory", panel, null, null).gameObject.AddComponent<SwapingUI>();
		open.ActiveObject = loadout.gameObject;
		open.ActivePos = Vector3.zero;
		// A click on the open button shows the loadout at its own origin.
		open.setToActive = true;
		open.trigger = SwapingUI.Trigger.OnClick;

		// The sell pop-up shows a loadout item's price in shop mode; the tapped slot sets what its sell button sells.
		TurretPopup sell = IslandPrefabs.Node<TurretPopup>("Panel_Sell", panel);
		sell.IconSprite = Sprite("Sprite_Icon", sell.transform);
		sell.TurretName = Label("Label_Name", sell.transform);
		// The pop-up reuses TurretPopup's fields: KillLabel shows the price, and UpgradeButton is
		// the sell button.
		sell.KillLabel = Label("Label_Price", sell.transform);
		sell.PowerBar = IslandPrefabs.Bar("Bar_Power", sell.transform, 0, 0);
		sell.RangeBar = IslandPrefabs.Bar("Bar_Range", sell.transform, 0, 0);
		sell.UpgradeButton = SceneKit.Button("Button_Sell", sell.transform, null, null);
		sell.PackedButton = SceneKit.Button("Button_Close", sell.transform, null, null);
		SwapObject close = sell.PackedButton.gameObject.AddComponent<SwapObject>();
		close.TargetDeactivate = sell.gameObject;
		// Close switches the whole sell pop-up off through SwapObject.
		sell.PackedButton.onClick.Add(new EventDelegate(close, "TriggerSwap"));
		sell.MaxSprite = Sprite("Sprite_Max", sell.transform).gameObject;
		sell.StarLevel = new GameObject[10];
		for (int i = 0; i < 10; i++) sell.StarLevel[i] = Sprite("Sprite_Star" + (i + 1), sell.transform).gameObject;
		// The sell pop-up starts hidden until a loadout item is tapped.
		sell.gameObject.SetActive(false);
		return sell;
	}

	// Four stations unlocked at CraftLevel 0 to 3, and their tab buttons with lock icons.
	static void CraftPanel(Transform ui, GuiLabels labels)
	{
		Transform panel = IslandPrefabs.Node<UIPanel>("Panel_Craft", ui).transform;
		labels.CraftSlotList = new CraftSlot[4];
		GameObject[] locks = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each tab gets a lock sprite as its child, and these locks go to GuiLabels below in
			// tab order.
			locks[i] = Sprite("Sprite_Lock", SceneKit.Button("Tab_Craft" + (i + 1), panel, null, null).transform).gameObject;
			labels.CraftSlotList[i] = Station(i, panel);
		}
		labels.CraftOneLock = locks[0];
		labels.CraftTwoLock = locks[1];
		labels.CraftThreeLock = locks[2];
		labels.CraftFourLock = locks[3];
	}

	static CraftSlot Station(int index, Transform panel)
	{
		CraftSlot station = IslandPrefabs.Node<CraftSlot>("CraftStation" + (index + 1), panel);
		Transform t = station.transform;
		// The station's list is the enum value at the same position as its index (0 to 3), and the
		// index also serves as the CraftLevel that unlocks it.
		station.CraftList = (CraftSlot._CraftList)index;
		station.UnlockLevel = index;
		InventoryInfo[] inputs = new InventoryInfo[3];
		for (int i = 0; i < 3; i++)
		{
			// A tap on an input gives its material back.
			InventoryInfo input = Slot("Input" + (i + 1), t, InventoryInfo._InventoryType.CraftSlot);
			// Inputs are numbered 1 to 3, matching the One, Two and Three fields filled below.
			input.InventoryID = i + 1;
			input.SlotType = InventoryInfo._SlotType.Material;
			input.isUnlock = true;
			// The parameter passes this input's InventoryInfo to ReturnObject, so one handler
			// serves all three inputs.
			input.GetComponent<UIButton>().onClick.Add(new EventDelegate(station, "ReturnObject") { parameters = new EventDelegate.Parameter[] { new EventDelegate.Parameter(input, null) } });
			inputs[i] = input;
		}
		station.One = inputs[0];
		station.Two = inputs[1];
		station.Three = inputs[2];
		station.Result = Sprite("Sprite_Result", t);
		station.ResultAmountLabel = Label("Label_ResultAmount", t);
		station.CraftButton = SceneKit.Button("Button_Craft", t, station, "StartCrafting").gameObject;
		// No recipe yet: the craft button is greyed out and takes no taps, as ReadyToCraft leaves it.
		station.CraftButton.GetComponent<UISprite>().color = Color.grey;
		station.CraftButton.GetComponent<BoxCollider>().enabled = false;
		station.CraftCancel = SceneKit.Button("Button_CancelCraft", t, station, "CancelCraft").gameObject;
		station.TimerObject = IslandPrefabs.Node("Timer", t);
		station.TimerText = Label("Label_Timer", station.TimerObject.transform);
		station.InfoTimer = IslandPrefabs.Node("InfoTimer", t);
		station.InfoTimerText = Label("Label_InfoTimer", station.InfoTimer.transform);
		station.FinishDiamoundAmount = Label("Label_FinishDiamonds", station.InfoTimer.transform);
		SceneKit.Button("Button_FinishNow", station.InfoTimer.transform, station, "FinishNow");
		station.UnlockObject = Sprite("Sprite_Locked", t).gameObject;
		station.CraftCancel.SetActive(false);
		station.TimerObject.SetActive(false);
		// Cancel, the timer and the finish-now group start hidden, as no crafting is running yet.
		station.InfoTimer.SetActive(false);
		return station;
	}

	// A shop entry: a tap shows it (UITransitions.ShopInfo), the buy button buys it.
	static ShopText Product(string name, Transform panel, UITransitions transitions, ShopText._Type type, string id, string title, string description)
	{
		UIButton button = SceneKit.Button(name, panel, null, null);
		ShopText text = button.gameObject.AddComponent<ShopText>();
		text.Type = type;
		text.ProductID = id;
		text.TitleName = title;
		text.Description = description;
		text.ItemArt = Sprite("Sprite_Art", text.transform);
		// Substring(5) drops the five-character "Shop_" prefix, so "Shop_Worker" shows the sprite
		// "Worker"; each product name needs that prefix.
		text.ItemArt.spriteName = name.Substring(5);
		text.DiamondLabel = Label("Label_Diamonds", text.transform);
		text.Max = Sprite("Sprite_Max", text.transform).gameObject;
		text.Max.SetActive(false);
		// The tooltip shows the same text as the description.
		text.gameObject.AddComponent<HelpToolTip>().ToolTipString = description;
		// The tapped product is passed as a parameter, so one ShopInfo handler serves every entry.
		button.onClick.Add(new EventDelegate(transitions, "ShopInfo") { parameters = new EventDelegate.Parameter[] { new EventDelegate.Parameter(text, null) } });
		return text;
	}

	static void ShopPanel(Transform ui, GuiLabels labels, UITransitions transitions)
	{
		Transform panel = IslandPrefabs.Node<UIPanel>("Panel_Shop", ui).transform;
		Product("Shop_Worker", panel, transitions, ShopText._Type.Worker, "IS50", "Worker", "One more worker builds and harvests at the same time.");
		Product("Shop_Craft", panel, transitions, ShopText._Type.Craft, "CRONE", "Craft Station", "Opens the next crafting station.");
		Product("Shop_Inventory", panel, transitions, ShopText._Type.Inventory, "INVONE", "Inventory Page", "Opens the next inventory page.");
		ShopText silver = Product("Shop_SilverHammer", panel, transitions, ShopText._Type.Hammer, "ISSS", "Silver Hammer", "Harvests sand, water and stone.");
		ShopText gold = Product("Shop_GoldHammer", panel, transitions, ShopText._Type.Hammer, "ISGG", "Gold Hammer", "Harvests gold and iron.");
		// Both hammers hold the same two-element array, so each one can reach the other.
		silver.Hammer = gold.Hammer = new GameObject[] { silver.gameObject, gold.gameObject };
		labels.SilverHammer = silver.gameObject;
		labels.GoldHammer = gold.gameObject;
		Product("Shop_Life", panel, transitions, ShopText._Type.Life, "LIFEREFILL", "Life Refill", "Fills the island heart's life.");
		Product("Shop_Energy", panel, transitions, ShopText._Type.Energy, "ENRREFILL", "Energy Refill", "Fills the energy.");
		foreach (string pack in new[] { "DI50", "DI100", "DI200", "DI500", "DI1000", "DI2000" })
			Product("Shop_" + pack, panel, transitions, ShopText._Type.None, pack, pack.Substring(2) + " Diamonds", "A pack of diamonds.");

		labels.ProductSprite = Sprite("Sprite_Product", panel);
		labels.ProductName = Label("Label_ProductName", panel);
		labels.ProductDescription = Label("Label_ProductDescription", panel);
		labels.BuyButton = SceneKit.Button("Button_Buy", panel, transitions, "SubmitProduct").gameObject;
		// A purchase moves the buy button off screen; tapping a product brings it back.
		foreach (ShopText product in panel.GetComponentsInChildren<ShopText>())
		{
			SwapingUI show = product.gameObject.AddComponent<SwapingUI>();
			show.ActiveObject = labels.BuyButton;
			// The position is read now, from the buy button's place inside the shop panel; Behind
			// later moves only the panel, not this local position.
			show.ActivePos = labels.BuyButton.transform.localPosition;
			show.setToActive = true;
		}
	}

	// Social: the exit button (its grandparent shows while mail loads), the friends' gift and invite buttons, the account link pop-up, and the mail list.
	static void SocialPanels(Transform ui, GuiLabels labels, GUILogics logics)
	{
		GameObject social = IslandPrefabs.Node<UIPanel>("Panel_Social", ui).gameObject;
		// The exit button sits under Social_Top inside the social panel.
		labels.SocialButtonExit = SceneKit.Button("Button_SocialExit", IslandPrefabs.Node("Social_Top", social.transform).transform, null, null).gameObject;

		Transform friends = IslandPrefabs.Node<UIPanel>("Panel_Friends", ui).transform;
		// Sends a gift to each selected friend; greyed until a friend is selected.
		labels.SendAllGiftButton = SceneKit.Button("Button_SendAllGift", friends, FacebookConnection.Instance, "SendAllGift").gameObject;
		labels.SendAllGiftButton.GetComponent<BoxCollider>().enabled = false;
		labels.SendAllGiftButton.GetComponent<UISprite>().color = Color.grey;
		labels.SendAllInviteButton = SceneKit.Button("Button_SendAllInvite", friends, null, null).gameObject;
		labels.GiftAmount = Label("Label_GiftAmount", friends);
		labels.DiamondEarn = Label("Label_DiamondEarn", friends);
		labels.ProfilePic = IslandPrefabs.Node<UITexture>("Texture_Profile", friends);
		labels.PlayerName = Label("Label_PlayerName", friends);
		// Facebook sign-in from the island, then linking this account to it.
		DatabaseButton("Button_Facebook", friends, "SendFacebookConnect");
		DatabaseButton("Button_LinkFacebook", friends, "LinkGSAccountToFacebook");
		// PlatformSpecificObject is marked for Android, so the Google Play button is tied to that
		// platform.
		DatabaseButton("Button_GooglePlay", friends, "SendGoogleConnect").gameObject.AddComponent<PlatformSpecificObject>().Android = true;

		GameObject popup = IslandPrefabs.Node<UIPanel>("Popup_SocialAccount", ui).gameObject;
		labels.SocialAccountPopup = popup;
		labels.AccountExistLevel = Label("Label_Level", popup.transform);
		labels.AccountExistWave = Label("Label_Wave", popup.transform);
		labels.AccountTexture = IslandPrefabs.Node<UITexture>("Texture_Account", popup.transform);
		DatabaseButton("Button_Accept", popup.transform, "LinkGSToFacebookAccepted");
		DatabaseButton("Button_Decline", popup.transform, "LinkGSToFacebookDecline");
		// Hidden until an existing account is found.
		popup.AddComponent<NguiStartActive>().DisableOnStart = false;

		Transform mail = IslandPrefabs.Node<UIPanel>("Panel_Mail", ui).transform;
		labels.MailSpawner = IslandPrefabs.Node("MailSpawner", mail);
		UIGrid grid = SceneKit.Widget<UIGrid>("Grid_Mail", mail);
		// DestroyImmediate removes the grid's collider at once rather than at the end of the
		// frame.
		Object.DestroyImmediate(grid.GetComponent<BoxCollider>());
		grid.arrangement = UIGrid.Arrangement.Vertical;
		// The grid stacks rows vertically, 26 units apart.
		grid.cellHeight = 26;
		logics.MailParent = grid.gameObject;
	}

	// The mounted turret's interface, on the hidden layer until TurretAI.TurretIsMounted swaps it in.
	static GameObject MountPanel(Transform ui, GuiLabels labels, GUILogics logics)
	{
		GameObject mount = IslandPrefabs.Node("TurretGUI", ui);
		// Only the root is put on the hidden layer here; the children keep whatever layer they
		// were made with.
		mount.layer = HiddenUILayer;
		GameObject top = IslandPrefabs.Node("TopLeftMount", mount.transform);
		labels.TopLeftMount = top;
		labels.AmmoClip = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			AmmoReload clip = IslandPrefabs.Node<AmmoReload>("AmmoClip" + (i + 1), top.transform);
			clip.gameObject.AddComponent<UISprite>();
			// Each of the four clips reloads over 3 seconds.
			clip.ReloadTimer = 3f;
			labels.AmmoClip[i] = clip.gameObject;
		}
		labels.ProgressBar = IslandPrefabs.Bar("Bar_Charge", top.transform, 0, 0);
		// The unmount button calls UnmountTurret on GUILogics.
		SceneKit.Button("Button_Unmount", top.transform, logics, "UnmountTurret");
		return mount;
	}

	static void AchievementPanel(Transform ui, GuiLabels labels)
	{
		// The manager is a scene-root node, not part of the interface, but it holds the panel's
		// icon, name and diamond widgets.
		AchievementManager manager = IslandPrefabs.Node<AchievementManager>("AchievementManager", null);
		UIPanel panel = IslandPrefabs.Node<UIPanel>("Panel_Achievement", ui);
		manager.AchievementPanel = panel.gameObject;
		manager.AchievementIcon = Sprite("Sprite_Achievement", panel.transform);
		manager.AchievementName = Label("Label_Achievement", panel.transform);
		manager.DiamondLabel = Label("Label_AchievementDiamonds", panel.transform);
		panel.gameObject.AddComponent<ActiveWithFade>().Target = new GameObject[] { panel.gameObject };
		// The panel starts hidden; the achievements button's SwapObject switches it on.
		panel.gameObject.SetActive(false);
		SwapObject open = labels.TopAchievementButton.AddComponent<SwapObject>();
		open.TargetActivate = panel.gameObject;
		labels.TopAchievementButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(open, "TriggerSwap"));
		// Showing the panel stops the camera's idle tour.
		SendMethodMessage stop = panel.gameObject.AddComponent<SendMethodMessage>();
		// GameObject.Find looks the rig up by name when this runs, so CameraRig must already have
		// made it and it must be active.
		stop.SendToMessage = GameObject.Find("CameraRig");
		stop.MessageString = "StopIdlePath";
	}

	// The controls tutorial: key and mouse hints lit while used, and a finger that moves about.
	static void Tutorial(Transform ui, GuiLabels labels)
	{
		TutControl tutorial = IslandPrefabs.Node<TutControl>("Tutorial", ui);
		string[] keys = { "Key_Left", "Key_Down", "Key_Right", "Key_Up" }, mouse = { "Mouse_Left", "Mouse_ScrollUp", "Mouse_ScrollDown", "Mouse_Right" };
		tutorial.ControlKey = new UISprite[4];
		tutorial.MouseControl = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			// keys and mouse are paired by index, so slot i of ControlKey and MouseControl are
			// filled together, and all eight hints start hidden.
			tutorial.ControlKey[i] = Sprite(keys[i], tutorial.transform);
			tutorial.MouseControl[i] = Sprite(mouse[i], tutorial.transform);
			tutorial.ControlKey[i].gameObject.SetActive(false);
			tutorial.MouseControl[i].gameObject.SetActive(false);
		}
		AnimationSheetPlayer finger = Sprite("Sprite_Finger", tutorial.transform).gameObject.AddComponent<AnimationSheetPlayer>();
		finger.PlayMode = AnimationSheetPlayer._PlayMode.Loop;
		// Looping over two frames makes the finger tap.
		finger.SpriteName = new[] { "1_Finger_Touch_A", "1_Finger_Touch_B" };
		tutorial.MouseMove = finger.transform;

		UILights lights = IslandPrefabs.Node<UILights>("UILights", ui);
		lights.UIDirectional = IslandPrefabs.Node<Light>("Light_Directional", lights.transform);
		lights.UIDirectional.type = LightType.Directional;
		lights.UIPoint = IslandPrefabs.Node<Light>("Light_Point", lights.transform);
		LightsAI dimmer = lights.UIPoint.gameObject.AddComponent<LightsAI>();
		dimmer.StartIntensity = 1;
		// The achievements button flashes the point light over itself as it is pressed.
		Transform lit = labels.TopAchievementButton.transform;
		// This is the second handler on the achievements button, after AchievementPanel's
		// TriggerSwap; the button's own transform is passed so MovePoint knows where to move the
		// light.
		lit.GetComponent<UIButton>().onClick.Add(new EventDelegate(lights, "MovePoint") { parameters = new[] { new EventDelegate.Parameter(lit, null) } });
	}
}
