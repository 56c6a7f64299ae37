/*
 * Builds a bare scene from plain objects and advances it in fixed steps, so that the game's
 * scripts can run without Unity's scene files. Build fills the inactive prefab root first (cells
 * named after eCelltype, doors, weapon, bed, coin, creeps), then makes the live objects and wires
 * their references: player, spawn manager, HUD, pause, cutscene, game over, sound and a dancing
 * zombie. Program keeps the Scene from Load, reads its public fields, and calls Frames to run the
 * engine.
 */
using UnityEngine;

/// <summary>
/// The engine's part that Unity's scene and prefab files would do: builds a placeholder scene of
/// plain objects (no art) with the components and inspector values that the scripts read, and runs
/// frames. Prefabs hang under one inactive root, so they never run.
/// </summary>
public class Scene
{
	/// <summary>
	/// Each Engine.Frame call receives this step, so 35 calls hand it a total of 1 second.
	/// </summary>
	public const float FrameTime = 1f / 35f;
	/// <summary>
	/// Waypoint k of a lane sits at z = -0.7671061 + k * CellLength / 5, so neighbouring waypoints
	/// are 0.28898 apart.
	/// </summary>
	public const float CellLength = 1.4449f;
	/// <summary>
	/// The side lanes and the two spawn points sit at x = -0.3 and x = 0.3 from the middle lane.
	/// </summary>
	public const float LaneWidth = 0.3f;
	// The creep's body box, which the weapon's ray hits, sits this high above its position.
	public static readonly Vector3 CreepBodyCenter = new Vector3(0f, 0.08f, 0f);

	public CharacterScript2 player;
	public CharacterMovement movement;
	public CutsceneManager cutscene;
	public GameOver gameOver;
	public GamePause pause;
	public SoundManager sound;
	public CounterScript counter;
	public Crosshair crosshair;
	public ZombieAnimation dancingZombie;

	/// <summary>
	/// Build must set this before the first Prefab or Cell call that hangs objects under it.
	/// </summary>
	GameObject prefabRoot;

	/// <summary>
	/// Builds the scene; Awake and Start follow in the first frame.
	/// </summary>
	public static Scene Load()
	{
		Scene scene = new Scene();
		scene.Build();
		return scene;
	}

	public static void Frames(int count)
	{
		// A count of zero or less runs no frame.
		for(int i = 0; i < count; i++)
		{
			Engine.Frame(FrameTime);
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is measured from the parent; a null
	/// parent, as p00 gets, makes a root object.
	/// </summary>
	static GameObject Child(string name, Transform parent, Vector3 localPosition)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = localPosition;
		return g;
	}

	GameObject Prefab(string name)
	{
		return Child(name, prefabRoot.transform, Vector3.zero);
	}

	/// <summary>
	/// Panels and menus made here start hidden; Program.Shown refuses a button while its holder's
	/// activeSelf is false.
	/// </summary>
	static GameObject Inactive(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Every clip gets the same length, and Animation.IsPlaying reports a clip as playing for that
	/// many seconds after Play.
	/// </summary>
	static Animation Clips(GameObject g, float length, params string[] names)
	{
		Animation animation = g.AddComponent<Animation>();
		foreach(string clip in names)
		{
			animation.AddClip(clip, length);
		}
		return animation;
	}

	static BoxCollider Trigger(GameObject g, Vector3 size)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return box;
	}

	/// <summary>
	/// Gives count separate empty assets, such as 7 zombie textures or 5 hall materials.
	/// </summary>
	static T[] Assets<T>(int count) where T : Object, new()
	{
		T[] assets = new T[count];
		for(int i = 0; i < count; i++)
		{
			assets[i] = new T();
		}
		return assets;
	}

	static AudioClip[] Sounds(System.Type states)
	{
		// The clips follow the enum's declaration order and take its names, so SoundManager's
		// index by enum value picks the matching clip; BGMSoundTypes gives Opening at 0 and InGame
		// at 1.
		string[] names = System.Enum.GetNames(states);
		AudioClip[] clips = new AudioClip[names.Length];
		for(int i = 0; i < names.Length; i++)
		{
			clips[i] = new AudioClip();
			clips[i].name = names[i];
		}
		return clips;
	}

	/// <summary>
	/// A cell: three lanes of five waypoints spanning its length, so lanes join across cells and
	/// slopes end at the height where the next cell starts; spawn points; drawers on the morgue.
	/// The waypoints carry the player, who rides above and behind the bed by the offsets of
	/// CharacterScript2.Awake, so the player starts on p00's first waypoint.
	/// </summary>
	static GameObject Cell(string name, Transform parent)
	{
		GameObject cell = Child(name, parent, Vector3.zero);
		// "Up" is tested before "Down". For eUp3 the last waypoint is at height 0.1204 + 0.39 * 4
		// / 5 = 0.4324, and names with neither word stay flat.
		float rise = name.Contains("Up") ? 0.39f : (name.Contains("Down") ? -0.4061f : 0f);
		string[] lanes = { "Waypoints", "WaypointsL", "WaypointsR" };
		float[] laneX = { 0f, -LaneWidth, LaneWidth };
		for(int l = 0; l < 3; l++)
		{
			Transform lane = Child(lanes[l], cell.transform, Vector3.zero).transform;
			for(int k = 0; k < 5; k++)
			{
				Child("Waypoint" + k, lane, new Vector3(laneX[l], 0.1204007f + rise * k / 5f, -0.7671061f + CellLength * k / 5f));
			}
		}
		Transform spawnPoints = Child("SpawnPoints", cell.transform, Vector3.zero).transform;
		Child("GreenDoorSpawnPoint1", spawnPoints, new Vector3(-LaneWidth, 0.07f, CellLength * 0.5f));
		Child("SpawnPoint2", spawnPoints, new Vector3(LaneWidth, 0.07f, CellLength * 0.7f));
		// Only the morgue gets these eight drawers, at x = -0.5 and spaced CellLength / 8 = 0.1806
		// apart.
		if(name == eCelltype.eSpecial_Morgue.ToString())
		{
			Transform drawers = Child("WallDrawers", cell.transform, Vector3.zero).transform;
			for(int i = 0; i < 8; i++)
			{
				Child("Drawer" + i, drawers, new Vector3(-0.5f, 0.1f, CellLength * i / 8f));
			}
		}
		// The renderer sits on the cell object itself, and PlatformReference points to it.
		cell.AddComponent<PlatformReference>().platformRendererRef = cell.AddComponent<Renderer>();
		return cell;
	}

	GameObject Zombie(string name, GameObject creep, Health health)
	{
		GameObject model = Child(name, creep.transform, Vector3.zero);
		Clips(model, 1f, "z@walk", "z@run", "z@attack", "z@attack1", "z@crawling", "z@reception", "z@hit_doug", "z@gun2_die", "z@gun_die", "z@shiver_die", "doctor_zombie@dodge", "doctor_zombie@collisiondeath");
		model.AddComponent<Renderer>();
		// The model carries the Renderer, so Camera.SendVisibility sends OnBecameVisible to this
		// script, which holds the creep's Health.
		model.AddComponent<CreepsVisibleOrNot>().creepHealthreference = health;
		return model;
	}

	/// <summary>
	/// A creep prefab: invincible until a camera sees it; child 3 is the attack trigger at its feet.
	/// </summary>
	GameObject Creep(CreepTypes type, int health, int damage)
	{
		// The prefab is named after the type, for example CreepGreen.
		GameObject creep = Prefab("Creep" + type);
		Health h = creep.AddComponent<Health>();
		h.maxHealth = health;
		h.health = health;
		h.invincible = true;
		CreepStates states = creep.AddComponent<CreepStates>();
		// CharacterMotor.Update moves the CharacterController that is added next, and it only runs
		// during frames, after Build has finished.
		creep.AddComponent<Creep>().motor = creep.AddComponent<CharacterMotor>();
		CharacterController body = creep.AddComponent<CharacterController>();
		// Program.Status projects this same offset to report where a shot would hit, so the two
		// must stay equal.
		body.center = CreepBodyCenter;
		body.radius = 0.06f;
		body.height = 0.16f;
		states.currCreep = type;
		states.health = health;
		states.hitPoints = health;
		states.damageAmount = damage;
		states.currCreepAnimState = CreepAnimStates.Walk;
		// Both models share one Health, and CreepAnimRef always takes the male model's Animation.
		states.maleZombie = Zombie("MaleZombie", creep, h);
		states.femaleZombie = Zombie("FemaleZombie", creep, h);
		states.maleZombieRenderer = states.maleZombie.GetComponent<Renderer>();
		states.femaleZombieRenderer = states.femaleZombie.GetComponent<Renderer>();
		states.CreepAnimRef = states.maleZombie.animation;
		states.zombieTextures = Assets<Texture>(7);
		Child("Shadow", creep.transform, Vector3.zero);
		// The two models and Shadow come before Foot and make it child 3; adding a child earlier
		// would move it.
		GameObject foot = Child("Foot", creep.transform, Vector3.zero);
		foot.tag = "CreepAttackFoot";
		states.creepFootColliderRef = Trigger(foot, new Vector3(0.1f, 0.1f, 0.1f));
		foot.AddComponent<CreepAttack>();
		return creep;
	}

	void Build()
	{
		prefabRoot = Inactive("Prefabs");

		// The cells come in enum order, so CharacterScript2.prefabs[(int)type] is the cell of that
		// type, and each cell is named after its value for Cell's checks.
		string[] cellTypes = System.Enum.GetNames(typeof(eCelltype));
		GameObject[] cells = new GameObject[cellTypes.Length];
		for(int i = 0; i < cells.Length; i++)
		{
			cells[i] = Cell(cellTypes[i], prefabRoot.transform);
		}
		GameObject[] doors = new GameObject[6];
		for(int i = 0; i < doors.Length; i++)
		{
			doors[i] = Prefab("Door" + i);
		}

		GameObject weapon = Prefab("Weapon");
		// Through Health.OnDamage a Green creep (100) dies on the 2nd shot, a Doctor (150) on the
		// 3rd, a Super (200) on the 4th and a Boss (300) on the 6th.
		weapon.AddComponent<WeaponAttack>().damage = 50;

		GameObject bed = Prefab("Bed");
		CharacterHealth bedHealth = bed.AddComponent<CharacterHealth>();
		bedHealth.maxHealth = 100;
		bedHealth.health = 100;
		bedHealth.nHitMax = 3;
		bed.AddComponent<BedManagerScript>().bedAnimRef = Clips(bed, 0.5f, "bed@Strafe_Left", "bed@Strafe_Right");
		GameObject cart = Child("Cart", bed.transform, Vector3.zero);
		cart.tag = "Cart";
		Trigger(cart, new Vector3(0.3f, 0.2f, 0.5f));
		cart.AddComponent<Collectables>();

		GameObject coin = Prefab("Coin");
		coin.tag = "Coin";
		Trigger(coin, new Vector3(0.1f, 0.1f, 0.1f));

		// This cell is not under the prefab root, so it is active from the start, and its name
		// gives it flat waypoints.
		GameObject p00 = Cell("p00", null);
		GameObject platforms = new GameObject("Platforms");

		// The player comes before the cutscene, whose Start switches the player's motor off.
		GameObject playerObject = new GameObject("Player");
		player = playerObject.AddComponent<CharacterScript2>();
		movement = playerObject.AddComponent<CharacterMovement>();
		movement.SpeedHoriz = 2f;
		player.motor = movement;
		player.speedMoves = playerObject.AddComponent<ModeSpeedMoves>();
		playerObject.AddComponent<Obstacles>().obstaclePrefab = Prefab("Obstacle");
		playerObject.AddComponent<CoinSpawn>().coinPrefab = coin;
		playerObject.AddComponent<PowerUpSpawn>().powerUpPrefab = Prefab("PowerUp");
		playerObject.AddComponent<SpawnZombieHead>().zombieHeadPrefab = Prefab("ZombieHead");
		playerObject.AddComponent<InteractiveNPOSpawn>().interactiveNPOPrefab = Prefab("InteractiveNPO");
		player.mainCamera = Child("Main Camera", playerObject.transform, Vector3.zero).AddComponent<Camera>();
		// While it is disabled, SendVisibility ignores it, so no creep loses its invincibility
		// through this camera; Program.Status still projects through it.
		player.mainCamera.enabled = false;
		player.Muzzle = Child("Muzzle", playerObject.transform, new Vector3(0.05f, -0.05f, 0.2f));
		player.p00 = p00;
		player.newPs = platforms.transform;
		player.prefabs = cells;
		player.doors = doors;
		player.Pre_DoorBwWalls = Prefab("Pre_DoorBwWalls");
		player.ThreeDoors = Prefab("ThreeDoors");
		player.singleHallMaterials = Assets<Material>(5);
		player.multipleHallMaterials = Assets<Material>(5);
		player.intersectionMaterials = Assets<Material>(5);
		player.InterDoorsMaterial = Assets<Material>(5);
		player.weaponPrefabs = new GameObject[] { weapon };
		player.bedPrefabs = new GameObject[] { bed };
		player.SettingsPanel = Inactive("SettingsPanel");
		player.FirstSettingsPanel = Inactive("FirstSettingsPanel");
		player.CheckSwipe = new GameObject("CheckSwipe");
		player.CheckSwipe.AddComponent<UICheckbox>();
		player.CheckTilt = new GameObject("CheckTilt");
		player.CheckTilt.AddComponent<UICheckbox>();

		GameObject spawnManager = new GameObject("SpawnManager");
		player.spawnManager = spawnManager;
		CreepSpawn creepSpawn = spawnManager.AddComponent<CreepSpawn>();
		creepSpawn.ExtraCreepsOnFwdWidth3 = new int[] { 1, 2, 2, 3, 3 };
		creepSpawn.SpawnExtraCreepOrNot[1] = true;
		CreepPhase creepPhase = spawnManager.AddComponent<CreepPhase>();
		creepPhase.Characterreference = playerObject;
		creepPhase.Phase1Threshold = new int[] { 2, 6, 10 };
		creepPhase.Phase2Threshold = new int[] { 2, 6, 10 };
		creepPhase.Phase3Threshold = new int[] { 2, 5, 8 };
		creepPhase.Phase4Threshold = new int[] { 1, 4, 6 };
		creepPhase.Phase5Threshold = new int[] { 1, 3, 5 };
		// The order matches CreepTypes: Green, Doctor, Boss, Super, each given its health and
		// damage.
		creepPhase.CreepsPrefab = new GameObject[] { Creep(CreepTypes.Green, 100, 10), Creep(CreepTypes.Doctor, 150, 15), Creep(CreepTypes.Boss, 300, 25), Creep(CreepTypes.Super, 200, 20) };

		// Program's pause command is refused until this HUD is active.
		GameObject hud = Inactive("HUD");
		// Far below the corridor: the HUD camera sees none of it.
		hud.transform.position = new Vector3(0f, -100f, 0f);
		// SendVisibility skips this camera while the HUD is inactive.
		Child("Camera", hud.transform, Vector3.zero).AddComponent<Camera>();
		player.HUD = hud.transform;
		counter = hud.AddComponent<CounterScript>();
		counter.textHurray = Child("Hurray", hud.transform, Vector3.zero).AddComponent<GUIText>();
		counter.textHurray.enabled = false;
		counter.textHurray.color = new Color(1f, 1f, 1f, 1f);
		crosshair = hud.AddComponent<Crosshair>();
		crosshair.aim = new Texture();
		crosshair.aim.width = 32;
		crosshair.aim.height = 32;

		pause = new GameObject("GamePause").AddComponent<GamePause>();
		// GamePause.OnClick shows and hides this menu together with the pause state.
		pause.pauseMenu = Inactive("PauseMenu");
		player.pauseScript = pause;

		GameObject cutsceneObjects = new GameObject("CutsceneObjects");
		cutscene = new GameObject("Cutscene").AddComponent<CutsceneManager>();
		cutscene.characterRef = player;
		cutscene.playerCamera = player.mainCamera;
		cutscene.HUD = hud;
		cutscene.cutSceneCamera = Child("CutsceneCamera", cutsceneObjects.transform, new Vector3(0f, 1f, -3f)).AddComponent<Camera>();
		cutscene.cutsceneObjRef = cutsceneObjects;
		cutscene.NiggaAnimRef = Clips(Child("Orderly", cutsceneObjects.transform, Vector3.zero), 3f, "N@Run");
		cutscene.PatientAnimRef = Clips(Child("Patient", cutsceneObjects.transform, Vector3.zero), 3f, "P@Run");
		cutscene.BedAnimRef = Clips(Child("CutsceneBed", cutsceneObjects.transform, Vector3.zero), 3f, "B@Move");
		cutscene.cutsceneCameraAnim = Clips(cutscene.cutSceneCamera.gameObject, 3f, "CutsceneCamera@Move");
		// This menu alone starts active, so the play command works right after loading.
		cutscene.cutsceneMenu = new GameObject("CutsceneMenu");
		cutscene.pauseRef = pause;
		cutscene.EndCutSceneRef = Inactive("EndCutscene");
		// Program's gameover field and the continue command both read this menu's activeSelf.
		cutscene.gameOverMenu = Inactive("GameOverMenu");

		gameOver = new GameObject("GameOver").AddComponent<GameOver>();
		gameOver.cutsceneManager = cutscene;
		player.gameOverRef = gameOver;

		GameObject soundObject = new GameObject("SoundManager");
		sound = soundObject.AddComponent<SoundManager>();
		// There are three separate sources, so music, player sounds and dialog each keep their own
		// clip.
		sound.musicSource = soundObject.AddComponent<AudioSource>();
		sound.playerSource = soundObject.AddComponent<AudioSource>();
		sound.dialogSource = soundObject.AddComponent<AudioSource>();
		sound.bgmClips = Sounds(typeof(BGMSoundTypes));
		sound.playerClips = Sounds(typeof(PlayerSoundState));
		sound.dialogClips = Sounds(typeof(DialogSoundTypes));

		Clips(new GameObject("CoinSpark"), 0.5f, "CoinSpark@Play");

		dancingZombie = new GameObject("DancingZombie").AddComponent<ZombieAnimation>();
		// The zombie starts in Dance1, and the clips below include z@dance_1.
		dancingZombie.sc_CurrCreepState = CreepAnimStates.Dance1;
		dancingZombie.zombie = Child("Zombie", dancingZombie.transform, Vector3.zero);
		Clips(dancingZombie.zombie, 1f, "z@attack", "z@attack1", "z@injection_t", "z@jump", "z@dance_1", "z@doodle");
	}
}
