/*
 * Builds every object that the scripts look up, after clearing the previous scene. Order matters
 * because AddComponent runs Awake at once, so each manager sets its static instance as soon as it
 * is added. Any Awake also runs before the fields that are assigned after AddComponent, while
 * Start waits for the first Host.Frame. Layers are plain indices, and the runner's masks are built
 * from them one bit each.
 */
using UnityEngine;
using UnityEngine.UI;

// The objects of one level and of the store, with the fields set as the engine would load them
// from a scene. Blank placeholders stand for art.
public static class Scene {

	public const int Ground = 8, Stream = 9, Obstruct = 10, NodeDie = 11;

	public static void Build(){
		Host.NewScene();

		// The path runs along +x from (-100, -6); the ground's top is at y 8, where the runner
		// stands at 12, with a gap from 600 to 660.
		GameObject path = Make("CheckPoints");
		CheckPointsMain checkPoints = path.AddComponent<CheckPointsMain>();
		checkPoints._CheckPoints = new Transform[3];
		float[] pointsX = { -100, 2000, 5000 };
		for(int i = 0; i < pointsX.Length; i++){
			checkPoints._CheckPoints[i] = Make("CheckPoint" + i, path).transform;
			// All checkpoints sit at y 12 and z -6, so both stretches are flat and
			// CheckPointsMain's angle is atan2(0, positive) = 0.
			checkPoints._CheckPoints[i].position = new Vector3(pointsX[i], 12, -6);
		}
		// The second ground is centred at 2930 with half-length 2270, so it spans 660 to 5200,
		// past the last checkpoint at 5000.
		Box("Ground", Ground, 200, 3, 800, 10);
		Box("Ground", Ground, 2930, 3, 4540, 10);
		// The obstacle spans x 248 to 252 and y 6 to 14, standing on the first ground.
		Box("Obstacle", Obstruct, 250, 10, 4, 8).AddComponent<ObstacleScript>()._Action = ObstacleScript.Action.Up;
		Box("Stream", Stream, 900, 8, 20, 4);
		Box("NodeDie", NodeDie, 1300, 10, 4, 8);
		GameObject patch = Make("Patch");
		patch.AddComponent<MapScripts>()._MapType = MapScripts.MapType.Ro_TL;
		Make("PatchesRandomizer").AddComponent<PatchesRandomizer>().goCurrentPatch = patch;

		Make("GameController").AddComponent<GameController>();
		Make("PowerupsMain").AddComponent<PowerupsMainController>();
		Make("Camera").AddComponent<CameraController1>();
		GameObject enemy = Make("Enemy");
		enemy.AddComponent<EnemyController>();
		Make("EnemyAni", enemy).AddComponent<Animator>();

		GameObject hints = Make("Hints");
		TutorialManager tuto = hints.AddComponent<TutorialManager>();
		tuto._Up = Make("Up", hints, false);
		tuto._Down = Make("Down", hints, false);
		tuto._Left = Make("Left", hints, false);
		tuto._Right = Make("Right", hints, false);
		tuto._Turn = Make("Turn", hints, false);

		GameObject sounds = Make("Sounds");
		SoundPlayerControler soundPlayer = sounds.AddComponent<SoundPlayerControler>();
		soundPlayer._Run = Sound("Run", sounds);
		soundPlayer._Jump = Sound("Jump", sounds);
		soundPlayer._Duck = Sound("Duck", sounds);
		soundPlayer._Hurt = Sound("Hurt", sounds);
		sounds.AddComponent<SoundEnemyController>()._Evict = Sound("Evict", sounds);
		sounds.AddComponent<SoundObstructController>()._Tream = Sound("Stream", sounds);

		GameObject player = Make("Player");
		// The runner starts 6 units behind the first checkpoint at x -100.
		player.transform.position = new Vector3(-106, 12, -6);
		// Program.RunnerState finds the clip by the path PlayerRotation/PlayerAni/Prisoner, so
		// these names must stay as they are.
		GameObject playerAni = Make("PlayerAni", Make("PlayerRotation", player));
		playerAni.AddComponent<Animator>();
		// Run loops in the game; here it is one long clip.
		Make("Prisoner", playerAni).AddComponent<Animation>()["Run"].length = 10000;
		Make("BlobShadowPlane", player);
		// These are root objects, not children of Player, so moving the player does not move them.
		Make("PlayerSidesCollider").transform.localScale = new Vector3(4, 8, 4);
		Make("PlayerFrontCollider").transform.localScale = new Vector3(2, 8, 6);
		player.AddComponent<SwipeControls>();
		PlayerControler runner = player.AddComponent<PlayerControler>();
		// Each mask has one bit per layer, so Ground 8 gives 256 and Stream 9 gives 512.
		runner._LayerMask = 1 << Ground;
		runner._MapStream = 1 << Stream;
		runner._LayerObstruct = 1 << Obstruct;
		runner._LayerNodeDie = 1 << NodeDie;
		runner._UnDie = Make("UnDie", player, false);
		runner._Defence = Make("Defence", player, false);
		runner._Magnet = Make("Magnet", player, false);
		runner._Duck = Make("DuckEffect", player, false);
		runner._Fly = Make("Fly", player, false);
		Make("FlyAngle", runner._Fly).AddComponent<Animation>();
		runner._EffectDuck = Make("EffectDuck");
		runner._SpeedFoward = 20;
		runner._SpeedPlayerToward = 0.1f;

		// With _IsShowNew true, PowerUpController.LoadNew keeps the page badges instead of hiding
		// them.
		Make("PanelMenu").AddComponent<PanelMenuController>()._IsShowNew = true;
		GameObject storeState = Make("PanelStoreState");
		// Text is added before the manager, which writes the coin count into it; StoreState reads
		// it back by the name PanelStoreState.
		storeState.AddComponent<Text>();
		storeState.AddComponent<PannelStoreStateManager>();
		GameObject store = Make("Store");
		PowerUpController power = store.AddComponent<PowerUpController>();
		power._ListObjTab = Tabs("PowerUps", store);
		power._imgNew = new[] { Make("PowerUpsNew", store) };
		UtilitiesController utilities = store.AddComponent<UtilitiesController>();
		utilities._ListObjTab = Tabs("Utilities", store);
		utilities._imgNew = new[] { Make("UtilitiesNew", store) };
		AbilitiesController abilities = store.AddComponent<AbilitiesController>();
		abilities._ListObjTab = Tabs("Abilities", store);
		abilities._ListSpriteAbilities = new[] { new Sprite { name = "Empty" }, new Sprite { name = "Full" } };
		abilities._ListObjImageAbilities = new GameObject[3];
		abilities._ListTextPrice = new Text[3];
		abilities._listImgBtnNew = new GameObject[3];
		for(int i = 0; i < 3; i++){
			abilities._ListObjImageAbilities[i] = Make("Ability" + i, store);
			abilities._ListObjImageAbilities[i].AddComponent<Image>();
			for(int level = 1; level <= 5; level++)
				Make("Level" + level, abilities._ListObjImageAbilities[i]).AddComponent<Image>().sprite = abilities._ListSpriteAbilities[0];
			abilities._ListTextPrice[i] = Make("Price" + i, store).AddComponent<Text>();
			// The per-ability badges start inactive, so StoreState prints 000 until something
			// activates them.
			abilities._listImgBtnNew[i] = Make("New" + i, store, false);
		}
		// Index 0 is the badge whose text StoreState prints, and it starts inactive, so a dash is
		// shown at first.
		abilities._imgNew = new[] { Make("AbilitiesNew", store, false), Make("StoreNew", store, false) };
		abilities._lbNew = new[] { abilities._imgNew[0].AddComponent<Text>(), abilities._imgNew[1].AddComponent<Text>() };
	}

	private static GameObject Make(string name, GameObject parent = null, bool active = true){
		GameObject obj = new GameObject(name);
		// A null parent makes a root object. Setting the parent also adds the child to the
		// parent's list, which Transform.Find walks.
		obj.transform.parent = parent?.transform;
		obj.SetActive(active);
		return obj;
	}

	// A box around (x, y, -6), 60 wide across the path.
	private static GameObject Box(string name, int layer, float x, float y, float length, float height){
		GameObject obj = Make(name);
		obj.layer = layer;
		obj.transform.position = new Vector3(x, y, -6);
		// The size is the full extent centred on the position, so length 800 at x 200 spans -200
		// to 600.
		obj.AddComponent<BoxCollider>().size = new Vector3(length, height, 60);
		return obj;
	}

	private static AudioSource Sound(string name, GameObject parent){
		return Make(name, parent).AddComponent<AudioSource>();
	}

	// The tab shown while the page is on, and the one shown while it is off.
	private static GameObject[] Tabs(string name, GameObject parent){
		return new[] { Make(name + "TabOn", parent), Make(name + "TabOff", parent) };
	}
}
