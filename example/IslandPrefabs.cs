using UnityEngine;
using PathologicalGames;

// The island's pools and the prefabs the scripts spawn from them by name.
public static class IslandPrefabs
{
	// Layers: ground a block or turret stands on, live turrets, placed blocks, monsters, the castle, raw blocks, builds and downed turrets.
	public const int GroundLayer = 9, TurretLayer = 10, WallLayer = 11, MonsterLayer = 12, CastleLayer = 13, RawLayer = 18, BuildingLayer = 24;

	/// <summary>
	/// The pools' prefabs are found by these names, so a name here must match the one a script
	/// spawns.
	/// </summary>
	static readonly string[] Sounds = { "UIError", "ObjectSelect", "Harvest", "SpendDiamond", "ButtonNotified", "SawCraft", "CraftFinish", "Cash",
		"TurretLevelUp", "PopUp", "Build", "FinishTower", "TurretSelect", "ChargeUP", "ChargeHOLD", "ChargeDown", "TurretLook", "TurretDown", "TurretUp",
		"IceShard", "MailNotify", "MotionBlur" };
	static readonly string[] Effects = { "BoxEffect", "TurretHit", "LevelUp", "Heal", "ChargeUp", "MonsterDeath", "BossDeath", "CriticalHit",
		"Explode1", "Explode2", "TowerSpawn" };
	// Every result of CraftDatabase: a crafted block is placed from "BlockMaps" by its name.
	const string Blocks = "Bamboo,Brick Red,Brick Rock,Brick Sand,Brick Stone,Brick Vine,Brick Wood,Bush Bush,Dirt Dirt,Dirt Drysand,Dirt Grass,Dirt Mud,"
		+ "Dirt Pebbles,Dirt Vine,Drywall Black,Drywall Blue Tile,Drywall Green,Drywall Grey,Drywall Orange,Drywall Red,Drywall Tan,Drywall White,"
		+ "Drywall White Tile,Fence,Fountain Water,Ice Block,Moss Rock,Old Tiles Grey,Old Tiles White,Plant Medium,Plant Tall,Rock Assort,Rock Water,"
		+ "Roof Brown,Tiles Grey Mini,Tiles Grey Modern,Tiles White Mini,Tiles White Modern,Tree Bark,Window Black,Window Brown,Window White,Wood Block,"
		+ "Wood Dark,Wood Grass,Wood Light,Wood Medium,Wood Rock,Wood Tiles";

	/// <summary>The world's pools (sounds, effects, turrets and their shots, placed blocks, monsters) and the interface's (HudText, Bar) under ui.</summary>
	public static void Build(Transform ui, bool visit)
	{
		// A null parent leaves the world pools at the scene root; only Bar and HudText go under
		// ui.
		SpawnPool audio = Pool("ProjectileAudio", null);
		// Off so a pooled sound plays only when a script plays it, not whenever a copy wakes.
		foreach (string name in Sounds) Add(audio, name).AddComponent<AudioSource>().playOnAwake = false;

		SpawnPool particles = Pool("Particles", null);
		foreach (string name in Effects) Add(particles, name).AddComponent<ParticleSystem>();
		Add(particles, "FreezeShards").AddComponent<AreaEffectMessage>();
		Hammer(particles);

		// The Bullet in EventTriggers is the one every turret fires; TurretsProjectile gets a
		// Bullet of the same make.
		EventTrigger shot = Shot(Pool("EventTriggers", null));
		Shot(Pool("TurretsProjectile", null));
		SpawnPool turrets = Pool("Turrets", null);
		// name, population, range, seconds between shots, damage at level 0, build minutes; two gun turrets by the castle win the first wave
		Turret(turrets, shot, "TurretGun", 1, 10, 1f, 5, 1);
		Turret(turrets, shot, "TurretFlame", 2, 6, 0.5f, 4, 2);
		Turret(turrets, shot, "TurretTesla", 3, 7, 1.5f, 12, 5);
		Turret(turrets, shot, "TurretMissile", 3, 12, 2f, 20, 5);
		Turret(turrets, shot, "TurretSniper", 4, 16, 3f, 40, 10);
		Turret(turrets, shot, "TurretSonic", 5, 9, 1f, 25, 15);

		SpawnPool blocks = Pool("BlockMaps", null);
		// Names hold spaces, so they are split on commas; a name must not hold one, and a trailing
		// comma would add an empty name.
		foreach (string name in Blocks.Split(','))
		{
			GameObject block = Solid(Add(blocks, name), WallLayer, Vector3.one * 2);
			block.AddComponent<Targetable>();
			PlayerBlockScript script = block.AddComponent<PlayerBlockScript>();
			// The block's name is also its sprite's name.
			script.SpriteImageName = name;
			script.DamageParticle = "TurretHit";
			script.HP = 10;
		}

		// A visited island gets no Monsters pool, so Zombie and Bat can only be spawned when visit
		// is false.
		if (!visit)
		{
			SpawnPool monsters = Pool("Monsters", null);
			Monster(monsters, "Zombie", false);
			Monster(monsters, "Bat", true);
		}

		Bars(Pool("Bar", ui));
		// In front of the panels (IslandScene puts them at z 2), as NGUI's depth puts the floating texts and pop-ups over them.
		SpawnPool hud = Pool("HudText", ui);
		hud.transform.localPosition = new Vector3(0, 0, 1);
		Hud(hud);
	}

	static SpawnPool Pool(string name, Transform parent)
	{
		// Pool("Turrets") makes the object "TurretsPool"; scripts find the pool by poolName, not
		// by the object's name.
		SpawnPool pool = Node<SpawnPool>(name + "Pool", parent);
		pool.poolName = name;
		return pool;
	}

	/// <summary>A new object at its parent's place, as a child made in the editor.</summary>
	public static GameObject Node(string name, Transform parent)
	{
		GameObject go = SceneKit.Make(name, parent);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static T Node<T>(string name, Transform parent) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	static GameObject Add(SpawnPool pool, string name)
	{
		GameObject prefab = SceneKit.Prefab(name, pool.transform);
		prefab.transform.localPosition = Vector3.zero;
		pool.prefabList.Add(prefab);
		return prefab;
	}

	static GameObject Solid(GameObject go, int layer, Vector3 size)
	{
		go.layer = layer;
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static T Child<T>(string name, Transform parent, Vector3 local) where T : Component
	{
		T c = Node<T>(name, parent);
		c.transform.localPosition = local;
		return c;
	}

	public static Transform Empty(string name, Transform parent, Vector3 local)
	{
		Transform t = Node(name, parent).transform;
		t.localPosition = local;
		return t;
	}

	static Material Mat(string name) { return new Material { name = name }; }

	// The hammer over a harvested block or a build: one model and one impact (with its sound) per hammer level.
	static void Hammer(SpawnPool pool)
	{
		GameObject hammer = Add(pool, "Hammer");
		hammer.AddComponent<Animator>();
		HammerAI ai = hammer.AddComponent<HammerAI>();
		// HammerLevel and Impact keep the same length; index i is hammer level i, for levels 0 to
		// 2.
		ai.HammerLevel = new GameObject[3];
		ai.Impact = new ParticleSystem[3];
		for (int i = 0; i < 3; i++)
		{
			ai.HammerLevel[i] = Node("Hammer" + i, hammer.transform);
			ai.Impact[i] = Node<ParticleSystem>("Impact" + i, hammer.transform);
			// Off so the sound waits to be played instead of starting when the hammer wakes.
			ai.Impact[i].gameObject.AddComponent<AudioSource>().playOnAwake = false;
		}
	}

	// A turret's shot: carries the fire controller's events to the monster, which reads the shooter from ProjectileFlight.
	static EventTrigger Shot(SpawnPool pool)
	{
		GameObject shot = Add(pool, "Bullet");
		shot.AddComponent<ProjectileFlight>();
		EventTrigger trigger = shot.AddComponent<EventTrigger>();
		// A shot targets monsters only, not blocks, turrets or the castle.
		trigger.targetLayers = 1 << MonsterLayer;
		return trigger;
	}

	static void Turret(SpawnPool pool, EventTrigger shot, string name, int population, float range, float interval, int damage, int buildMinutes)
	{
		GameObject t = Solid(Add(pool, name), TurretLayer, Vector3.one * 2);
		t.AddComponent<Targetable>();
		AreaTargetTracker tracker = t.AddComponent<AreaTargetTracker>();
		// The same reach on every axis: range 10 gives (10, 10, 10).
		tracker.range = Vector3.one * range;
		tracker.targetLayers = 1 << MonsterLayer;
		Node<Area>("Area", t.transform);

		// Head (turns toward the target) / CameraView / CameraMount: the mounted camera sits on the head.
		Transform head = Child<TurntableLookAtConstraint>("Head", t.transform, new Vector3(0, 0.5f, 0)).transform;
		Transform mount = Empty("CameraMount", Empty("CameraView", head, Vector3.zero), new Vector3(0, 0.6f, -0.8f));
		Transform barrel = Child<MeshRenderer>("Barrel", head, new Vector3(0, 0, 0.8f)).transform;
		Transform muzzle = Empty("Muzzle", barrel, new Vector3(0, 0, 0.6f));

		EventFireController fire = t.AddComponent<EventFireController>();
		fire.interval = interval;
		fire.targetTracker = tracker;
		fire.eventTriggerPrefab = shot;
		// Shots start at the muzzle: 0.5 up and 0.8 + 0.6 = 1.4 forward of the turret's origin
		// while the head faces forward.
		fire.spawnEventTriggerAtTransform = muzzle;
		SetConstraintTarget aim = t.AddComponent<SetConstraintTarget>();
		// The constraint Child put on the head just above.
		aim.unityConstraint = head.GetComponent<TurntableLookAtConstraint>();
		aim.targetTracker = tracker;
		AngleLimitModifier limit = t.AddComponent<AngleLimitModifier>();
		limit.origin = head;
		limit.angle = 10;

		TurretAI ai = t.AddComponent<TurretAI>();
		ai.IconString = name;
		ai.PopRequired = population;
		ai.Health = 100;
		ai.DamageColor = Color.red;
		ai.BarrelJerk = barrel.gameObject;
		ai.CameraMount = mount;
		ai.RangeIndicator = Node("RangeIndicator", t.transform).transform;
		// Hidden until a script shows it.
		ai.RangeIndicator.gameObject.SetActive(false);
		// Solid put the turret's MeshRenderer on t, so this one entry is its own renderer.
		ai.MeshRen = new MeshRenderer[] { t.GetComponent<MeshRenderer>() };
		ai.NormalShader = Mat("Normal");
		ai.DisableShader = Mat("Disable");
		ai.HitShaer = Mat("Hit");
		// Eleven kill counts, each double the last; UpgradeMinutes holds ten durations and
		// DamagePerLevel eleven values.
		ai.KillTillNextLevel = new int[] { 5, 10, 20, 40, 80, 160, 320, 640, 1280, 2560, 5120 };
		ai.UpgradeMinutes = new int[] { 1, 2, 4, 8, 15, 30, 60, 120, 240, 480 };
		ai.DamagePerLevel = new int[11];
		// Integer maths: damage 5 gives 5, 7, 10, 12 at levels 0 to 3 and 30 at level 10; damage 4
		// gives 4, 6, 8 and 24 at level 10.
		for (int i = 0; i <= 10; i++) ai.DamagePerLevel[i] = damage + damage * i / 2;

		// The placeholder while it is built or upgraded.
		GameObject fake = Solid(Add(pool, name + "_FAKE"), BuildingLayer, Vector3.one * 2);
		BuildScript build = fake.AddComponent<BuildScript>();
		// ActualTurretName points the placeholder, such as TurretGun_FAKE, back at its turret's
		// prefab in this pool.
		build.ActualTurretName = name;
		build.FinishMinutes = buildMinutes;
	}

	static void Monster(SpawnPool pool, string name, bool flying)
	{
		GameObject m = Add(pool, name);
		m.layer = MonsterLayer;
		m.AddComponent<CapsuleCollider>();
		m.AddComponent<Rigidbody>().useGravity = false;
		Targetable targetable = m.AddComponent<Targetable>();
		m.AddComponent<Seeker>();
		// It hits what its Detection finds (the castle, turrets, blocks) every two seconds.
		m.AddComponent<EventFireController>().interval = 2;
		AreaTargetTracker detection = Node<AreaTargetTracker>("Detection", m.transform);
		detection.range = Vector3.one * 8;
		// Raw blocks, builds and downed turrets (RawLayer, BuildingLayer) are left out of the
		// mask.
		detection.targetLayers = (1 << CastleLayer) | (1 << TurretLayer) | (1 << WallLayer);
		Node<Area>("Area", detection.transform);
		MeshRenderer body = Node<MeshRenderer>("Body", m.transform);

		EnemiesAI ai = m.AddComponent<EnemiesAI>();
		// The Animator and ForwardAttackEvent sit on Body; GetAI links the event back to the AI on
		// the root.
		body.gameObject.AddComponent<ForwardAttackEvent>().GetAI = ai;
		ai.AnimController = body.gameObject.AddComponent<Animator>();
		ai.MonsterName = name;
		ai.isFlyingType = flying;
		// Flyers get 15 HP at speed 4; walkers get 20 HP at speed 3.
		ai.BaseHP = flying ? 15 : 20;
		ai.GoldAmount = 5;
		ai.Exp = 3;
		ai.speed = flying ? 4 : 3;
		// A hit takes AttackDamage + Level: 1 in the first wave.
		ai.AttackDamage = 0;
		ai.AttackDistance = 3;
		ai.FireDefence = ai.WaterDefence = ai.EarthDefence = ai.WindDefence = ai.LightDefence = ai.DarkDefence = 0.5f;
		ai.SeekerType = EnemiesAI._SeekerType.Townhall;
		ai.Detection = detection.transform;
		ai.GetTargetable = targetable;
		ai.LifeBarPoition = Empty("LifeBarPosition", m.transform, new Vector3(0, 2.5f, 0));
		ai.TweenObject = body.gameObject;
		ai.BodyParts.Add(body);
		ai.NormalShader = Mat("Normal");
		ai.HitShader = Mat("Hit");
		ai.FireShader = Mat("Fire");
		ai.FrostShader = Mat("Frost");
	}

	// The monsters' life bars: the EnergyBar is the first child, the boss bar also names the boss.
	static void Bars(SpawnPool pool)
	{
		GameObject normal = Add(pool, "EnergyBarNormal");
		normal.AddComponent<UIFollowTarget>();
		Node<EnergyBar>("Bar", normal.transform);

		GameObject boss = Add(pool, "EnergyBarBoss");
		boss.AddComponent<UIFollowTarget>();
		// Added before the label and icon so the EnergyBar stays the first child.
		Node<EnergyBar>("Bar", boss.transform);
		BarInfo info = boss.AddComponent<BarInfo>();
		info.BossName = Node<UILabel>("Label_BossName", boss.transform);
		info.BossIcon = Node<UISprite>("Sprite_BossIcon", boss.transform);
	}

	// A widget of a pooled pop-up, with a collider when it takes clicks.
	static T Part<T>(string name, Transform parent, float x, float y, bool clickable) where T : UIWidget
	{
		T w = Child<T>(name, parent, new Vector3(x, y, 0));
		// The same 48 × 22 click area as MountButton.
		if (clickable) w.gameObject.AddComponent<BoxCollider>().size = new Vector3(48, 22, 1);
		return w;
	}

	static UIButton PartButton(string name, Transform parent, float x, float y, MonoBehaviour target, string method)
	{
		UIButton button = Part<UISprite>(name, parent, x, y, true).gameObject.AddComponent<UIButton>();
		// A null target, as for Button_Cancel, leaves onClick empty here.
		if (target != null) button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	static void Hud(SpawnPool pool)
	{
		GameObject pop = Add(pool, "PopReward");
		Node<UISprite>("Icon", pop.transform);
		Child<UILabel>("Label", pop.transform, new Vector3(30, 0, 0));

		Add(pool, "DamageText").AddComponent<UILabel>();

		// The mount button over a turret in battle: it is its own MountSender's DisableTransform.
		GameObject mount = Add(pool, "MountButton");
		mount.AddComponent<UISprite>();
		mount.AddComponent<BoxCollider>().size = new Vector3(48, 22, 1);
		mount.AddComponent<UIFollowTarget>();
		MountSender sender = mount.AddComponent<MountSender>();
		sender.DisableTransform = mount.transform;
		mount.AddComponent<UIButton>().onClick.Add(new EventDelegate(sender, "Mount"));

		GameObject mail = Add(pool, "MailEntry");
		Messenger messenger = mail.AddComponent<Messenger>();
		mail.AddComponent<UISprite>();
		// Only DeleteMail's failure turns the row's own collider on.
		mail.AddComponent<BoxCollider>().enabled = false;
		messenger.Pic = Part<UITexture>("Texture_Pic", mail.transform, -100, 0, false);
		messenger.MailType = Part<UISprite>("Sprite_MailType", mail.transform, -70, 0, false);
		messenger.From = Part<UILabel>("Label_From", mail.transform, -40, 0, false);
		messenger.Subject = Part<UILabel>("Label_Subject", mail.transform, 0, 0, false);
		messenger.Expire = Part<UILabel>("Label_Expire", mail.transform, 40, 0, false);
		messenger.OpenMessageButton = PartButton("Button_Open", mail.transform, 100, 0, messenger, "OpenMessage").gameObject;

		GameObject raw = Add(pool, "Sprite_RawPopUp");
		raw.AddComponent<UIFollowTarget>();
		RawPopUp popUp = raw.AddComponent<RawPopUp>();
		popUp.Icon = Part<UISprite>("Sprite_Icon", raw.transform, -60, 40, false);
		popUp.ItemName = Part<UILabel>("Label_Name", raw.transform, 0, 40, false);
		popUp.HammerIcon = Part<UISprite>("Sprite_Hammer", raw.transform, -60, 20, false);
		popUp.HammerRequired = Part<UILabel>("Label_HammerRequired", raw.transform, 0, 20, false);
		popUp.TotalTime = Part<UILabel>("Label_Time", raw.transform, -60, 0, false);
		popUp.DiamonAmount = Part<UILabel>("Label_Diamond", raw.transform, 0, 0, false);
		popUp.GoldAmount = Part<UILabel>("Label_Gold", raw.transform, -60, -20, false);
		popUp.ExpAmount = Part<UILabel>("Label_Exp", raw.transform, 0, -20, false);
		popUp.VisibleArrow = Part<UISprite>("Sprite_Arrow", raw.transform, 0, -60, false);
		popUp.Harvest = PartButton("Button_Harvest", raw.transform, -30, -40, popUp, "CollectRaw").gameObject;
		popUp.Cancel = PartButton("Button_Cancel", raw.transform, 30, -40, null, null).gameObject;

		GameObject timer = Add(pool, "TimerArts");
		BlockTimers timers = timer.AddComponent<BlockTimers>();
		timers.TimerLabel = Part<UILabel>("Label_Timer", timer.transform, 0, 12, false);
		timers.DiamondLabel = Part<UILabel>("Label_Diamond", timer.transform, 30, -12, false);
		// Part made the button a UISprite, so GetComponent finds it.
		timers.AlphaSprite = PartButton("Button_FinishNow", timer.transform, 0, -12, timers, "FastFinish").GetComponent<UISprite>();

		GameObject info = Add(pool, "TurretInfoPanel");
		info.AddComponent<UIFollowTarget>();
		TurretPopup panel = info.AddComponent<TurretPopup>();
		panel.IconSprite = Part<UISprite>("Sprite_Icon", info.transform, -60, 40, false);
		panel.TurretName = Part<UILabel>("Label_Name", info.transform, 0, 40, false);
		panel.KillLabel = Part<UILabel>("Label_Kills", info.transform, 60, 40, false);
		panel.PowerBar = Bar("Bar_Power", info.transform, -30, 20);
		panel.RangeBar = Bar("Bar_Range", info.transform, 30, 20);
		panel.UpgradeButton = PartButton("Button_Upgrade", info.transform, -30, -40, panel, "SendToUpgrade");
		panel.PackedButton = PartButton("Button_Pack", info.transform, 30, -40, panel, "PackedTower");
		panel.MaxSprite = Part<UISprite>("Sprite_Max", info.transform, -30, -60, false).gameObject;
		panel.StarLevel = new GameObject[10];
		// Sprite_Star1 sits at x −90 and Sprite_Star10 at x 90, 20 apart.
		for (int i = 0; i < 10; i++) panel.StarLevel[i] = Part<UISprite>("Sprite_Star" + (i + 1), info.transform, -90 + i * 20, 0, false).gameObject;

		GameObject down = Add(pool, "TurretDisableTimer");
		down.AddComponent<UIFollowTarget>();
		down.AddComponent<DisableTimer>().RadialSprite = Node<UISprite>("Sprite_Radial", down.transform);
	}

	/// <summary>A progress bar whose foreground sprite shows its value.</summary>
	public static UIProgressBar Bar(string name, Transform parent, float x, float y)
	{
		UIProgressBar bar = Child<UIProgressBar>(name, parent, new Vector3(x, y, 0));
		bar.foregroundWidget = Node<UISprite>("Sprite_Foreground", bar.transform);
		return bar;
	}
}
