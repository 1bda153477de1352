/*
 * Registers one builder per scene name with the engine. Each builder creates objects with the
 * small helpers below, fills the scripts' fields and turns templates into prefabs through
 * Engine.Prefab. Screens are objects named after their manager type and are gathered by
 * screenManager, so ScreenManager can find them by name and shows the first one listed. The track,
 * click and hit clips live in static fields, so every build of a scene uses the same clips.
 */
using UnityEngine;

/// <summary>
/// The host's part: builds the game's four scenes in code, as the engine would load them from its
/// scene files, with blank placeholder art, and registers them with the engine. Objects are named
/// as the scripts look them up.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Set by Register and read only when GameScene is built, so Register must run before that
	/// scene loads.
	/// </summary>
	static AudioClip mTrack;
	/// <summary>
	/// These clips have a name but no samples. PlayOneShot records only the name, so a button tap
	/// prints "sound: click" and a hit prints "sound: hit".
	/// </summary>
	static AudioClip mClick = new AudioClip { name = "click" };
	static AudioClip mHit = new AudioClip { name = "hit" };

	/// <summary>pTrack is the built-in clip (Equalizer._DefaultAudioClip).</summary>
	public static void Register(AudioClip pTrack)
	{
		mTrack = pTrack;
		Engine.RegisterScene("MenuScene", menuScene);
		Engine.RegisterScene("GameScene", gameScene);
		Engine.RegisterScene("ScoreScene", scoreScene);
		Engine.RegisterScene("StoreScene", storeScene);
	}

	/// <summary>
	/// The position is local. With a parent it is relative to that parent; without one it is the
	/// world position.
	/// </summary>
	static GameObject obj(string pName, GameObject pParent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(pName);
		if(pParent != null)
			g.transform.parent = pParent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject prefab(GameObject g)
	{
		Engine.Prefab(g);
		return g;
	}

	static Renderer renderer(GameObject g, Material pMaterial)
	{
		Renderer r = g.AddComponent<Renderer>();
		r.sharedMaterial = pMaterial;
		return r;
	}

	/// <summary>
	/// Each text gets its own renderer and a material named after the object, plus a font that has
	/// its own material.
	/// </summary>
	static TextMesh textMesh(string pName, GameObject pParent, string pText, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = obj(pName, pParent, x, y, z);
		renderer(g, new Material(pName));
		TextMesh text = g.AddComponent<TextMesh>();
		text.text = pText;
		text.font = new Font { name = "Font", material = new Material("Font") };
		return text;
	}

	static GUIText guiText(string pName, GameObject pParent, string pText = "")
	{
		GUIText text = obj(pName, pParent).AddComponent<GUIText>();
		text.text = pText;
		return text;
	}

	static Collider collider(GameObject g, float x, float y, float z)
	{
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		return c;
	}

	/// <summary>A screen with a click sound and a button for each item name.</summary>
	static T screen<T>(params string[] pItems) where T : GUIItemsManager, new()
	{
		// The object takes the type's name, which is the name ScreenManager.LoadScreen matches,
		// for example "LoadingItemManager".
		GameObject g = obj(typeof(T).Name);
		// Screens play audio.clip when an item is tapped, so each needs this AudioSource holding
		// the click clip.
		g.AddComponent<AudioSource>().clip = mClick;
		foreach(string item in pItems)
			obj(item, g).AddComponent<GUIItemButton>();
		return g.AddComponent<T>();
	}

	static GUIItemButton item(Component pScreen, string pName)
	{
		// Searches direct children only and returns the first with the name, or null when none
		// matches.
		for(int i = 0;i<pScreen.transform.childCount;i++)
			if(pScreen.transform.GetChild(i).name == pName)
				return pScreen.transform.GetChild(i).GetComponent<GUIItemButton>();
		return null;
	}

	static Camera guiCamera()
	{
		GameObject g = obj("GUICamera", null, 0, 0, -10);
		// The tag lets Camera.mainCamera find this camera, whose position Program's show prints.
		g.tag = "MainCamera";
		Camera camera = g.AddComponent<Camera>();
		camera.orthographicSize = 3.2f;
		return camera;
	}

	static ScreenManager screenManager(params Component[] pScreens)
	{
		ScreenManager manager = obj("ScreenManager").AddComponent<ScreenManager>();
		// Order matters: ScreenManager.Start loads _Screens[0], so the first screen passed here is
		// the one shown first.
		manager._Screens = new GameObject[pScreens.Length];
		for(int i = 0;i<pScreens.Length;i++)
			manager._Screens[i] = prefab(pScreens[i].gameObject);
		return manager;
	}

	static void menuScene()
	{
		Camera camera = guiCamera();

		TextMesh title = textMesh("Title", null, "Drive the music", 0, 2);
		title.gameObject.AddComponent<Set3dTextColor>()._TextColor = new Color(1, 0.8f, 0, 1);
		title.gameObject.AddComponent<WobbleEffect>();

		GameObject speaker = obj("Speaker", null, 3.27f, -2);
		renderer(speaker, new Material("Speaker"));
		AspectCorrector corrector = camera.gameObject.AddComponent<AspectCorrector>();
		corrector.baseAspectRatio = new Vector2(4, 3);
		corrector._RefCamera = camera;
		corrector.objectToBeCorrectedArray = new GameObject[] { speaker };

		GameObject blocks = obj("Blocks", null, 0, -1, 20);
		renderer(blocks, new Material("Blocks"));
		blocks.AddComponent<Rigidbody>();
		blocks.AddComponent<BlockMovement>();

		GameObject curtain = obj("Curtain", null, 0, 0, -5);
		renderer(curtain, new Material("Curtain"));
		curtain.AddComponent<FadeOutWithMaterial>()._Duration = 1;

		Hider hider = obj("Hider").AddComponent<Hider>();
		// The title is in both lists, so hiding either all objects or only the partial list hides
		// it.
		hider._HideObjects = new GameObject[] { title.gameObject, blocks, speaker };
		hider._PartialHideObjects = new GameObject[] { title.gameObject };

		obj("MediaPlayerCommunicator").AddComponent<MediaPlayerCommunicator>();

		// The main menu is passed first to screenManager below, so it is the screen shown when the
		// scene starts.
		MainMenuItemManager mainMenu = screen<MainMenuItemManager>("Help", "SelectTrack", "Scores", "RemoveAds", "BackToHomeButton");
		mainMenu._RemoveAds = item(mainMenu, "RemoveAds");
		HelpMenuItemManager help = screen<HelpMenuItemManager>("BackToHomeButton");
		DifficultyMenuItemManager difficulty = screen<DifficultyMenuItemManager>("Easy", "Medium", "Hard", "Extreme", "SelectOwnSong", "Cancel");
		difficulty._TextObject = guiText("Tip", difficulty.gameObject);
		difficulty._SelectSongs = item(difficulty, "SelectOwnSong");
		LoadingItemManager loading = screen<LoadingItemManager>();
		guiText("LoadingText", loading.gameObject, "Loading...");
		screenManager(mainMenu, help, difficulty, loading);
	}

	static void gameScene()
	{
		// This one road material instance is shared by ChangeFogColor, the curve, the path manager
		// and every road surface, so a change to its colour or texture shows on all of them.
		Material road = new Material("Road");
		Material shared = new Material("Shared");
		Material carMaterial = new Material("Car");
		Material invisible = new Material("CarInvisible");

		Light light = obj("Light", null, 0, 10).AddComponent<Light>();
		ChangeFogColor fog = obj("ChangeFogColor").AddComponent<ChangeFogColor>();
		fog._RoadMaterial = road;
		fog._Light = light;

		// The camera drives; the car rides in front of it.
		GameObject cameraObject = obj("Main Camera", null, 0, 1.53f, 0);
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		CameraScr cameraScr = cameraObject.AddComponent<CameraScr>();
		cameraObject.AddComponent<CameraShake>()._OtherObjects = new GameObject[0];
		PlayerPower power = cameraObject.AddComponent<PlayerPower>();
		cameraObject.AddComponent<AudioSource>();
		cameraObject.AddComponent<SoundEffects>()._AudioClips = new AudioClip[] { mHit };
		cameraScr.leftButtonTransform = obj("LeftButton", cameraObject, -3, 0, 3).transform;
		cameraScr.rigthtButtonTransform = obj("RightButton", cameraObject, 3, 0, 3).transform;

		// A child of the camera, six units ahead and one down, so it moves wherever the camera
		// goes.
		GameObject car = obj("Car", cameraObject, 0, -1, 6);
		renderer(car, carMaterial);
		collider(car, 1.6f, 1, 2);
		CarScript carScript = car.AddComponent<CarScript>();
		PlayerJump jump = car.AddComponent<PlayerJump>();
		jump._TargetObjectTransform = car.transform;
		jump._Amplitude = 0.5f;
		cameraScr._CarObject = car;
		cameraScr._AngleOffsetFromcenter = 0.5f;

		carScript._ShakeCamera = camera;
		carScript._CarPrefabs = new GameObject[2];
		// Two car models become prefabs, each with an Open state of 1.5 and a Hover state of 2.
		// The car script holds them at indices 0 and 1.
		for(int i = 0;i<2;i++)
		{
			GameObject carModel = obj("CarModel" + i);
			renderer(carModel, carMaterial);
			Animation animation = carModel.AddComponent<Animation>();
			animation.AddState("Open", 1.5f);
			animation.AddState("Hover", 2);
			carModel.AddComponent<CarAnimationScr>();
			carScript._CarPrefabs[i] = prefab(carModel);
		}

		GameObject shield = obj("Shield");
		renderer(shield, new Material("Shield"));
		power.originalMaterial = carMaterial;
		power.invisibleMaterial = invisible;
		power.PlayerObjects = new GameObject[] { car };
		power._CarScript = carScript;
		power._ShieldPrefab = prefab(shield);
		power._ShieldOffset = new Vector3(0, 0.2f, 0);

		ScoreManager scoreManager = obj("ScoreManager").AddComponent<ScoreManager>();
		// The score text is a child of the camera, so it keeps its place in view as the camera
		// moves.
		scoreManager._TextObject = textMesh("Score", cameraObject, "0", -4, 2.5f, 8).gameObject;
		scoreManager._MainCamera = camera;
		scoreManager._SharedMaterial = shared;
		TextMesh indicator = textMesh("ScoreIndicator", null, "");
		indicator.gameObject.AddComponent<ScoreIndicator>();
		scoreManager._ScoreIndicatorPrefab = prefab(indicator.gameObject);
		carScript._ScoreManager = scoreManager;

		// The obstacle and the bonus both use the shared material and become prefabs for
		// ObstacleManager. They differ only in tag, components and collider size.
		GameObject obstacle = obj("Obstacle");
		obstacle.tag = "obstacle";
		obstacle.AddComponent<Obstacle>();
		renderer(obstacle, shared);
		collider(obstacle, 2.5f, 2, 6);
		GameObject bonus = obj("Bonus");
		bonus.tag = "bonus";
		bonus.AddComponent<Collectables>();
		bonus.AddComponent<RotationScr>()._RotationVector = new Vector3(0, 3, 0);
		renderer(bonus, shared);
		collider(bonus, 2, 2, 6);
		ObstacleManager obstacles = obj("ObstacleManager").AddComponent<ObstacleManager>();
		obstacles._TargetGameObject = cameraObject;
		obstacles._ObstaclePrefab = prefab(obstacle);
		obstacles._BousPrefab = prefab(bonus);
		obstacles._SharedMaterial = shared;
		obstacles._CameraScr = cameraScr;

		PathManager paths = obj("PathManager").AddComponent<PathManager>();
		paths._PathPrefabArray = new GameObject[2];
		// Two road sections, each with a RoadSurface child listed for MaterialBatching, become the
		// path prefabs.
		for(int i = 0;i<2;i++)
		{
			GameObject section = obj("RoadSection" + i);
			GameObject surface = obj("RoadSurface", section);
			renderer(surface, road);
			section.AddComponent<MaterialBatching>()._SharedMatObjects = new GameObject[] { surface };
			paths._PathPrefabArray[i] = prefab(section);
		}
		paths._SharedMaterial = road;
		paths._TargetGameObject = cameraObject.transform;

		HudMenuItemManager hud = screen<HudMenuItemManager>("PauseButton");
		PausePopUpItemManager pause = screen<PausePopUpItemManager>("PlayButton", "HomeButton", "RetryButton", "Shield");
		CompletePopUpItemManager complete = screen<CompletePopUpItemManager>("HomeButton", "RetryButton", "StoreButton");
		complete._ReviewText = guiText("Review", complete.gameObject);
		complete._ScoreValue = guiText("ScoreValue", complete.gameObject);
		complete._SongName = guiText("SongName", complete.gameObject);
		InvalidPopUpItemManager invalid = screen<InvalidPopUpItemManager>("HomeButton");
		LoadingItemManager loading = screen<LoadingItemManager>();
		guiText("LoadingText", loading.gameObject, "Loading...");

		// The HUD stands still (the engine would draw it with a camera of its own): AudioBar moves
		// in world space.
		GameObject equalizerObject = obj("Equalizer", null, 0, 2, 10);
		Equalizer equalizer = equalizerObject.AddComponent<Equalizer>();
		equalizerObject.AddComponent<SpectrumAnalyzer>();
		CurvedControls curve = equalizerObject.AddComponent<CurvedControls>();
		curve.Mats = new Material[] { road };
		GameObject horizon = obj("Horizon", null, 0, 3, 400);
		renderer(horizon, new Material("Horizon"));
		curve.Objs = new GameObject[] { horizon };
		curve.MatObj = new GameObject[] { horizon };
		curve.DefaultOffset = new Vector2(0, 3);

		equalizer._EqualizerBars = new EqualizerBar[6];
		for(int i = 0;i<6;i++)
		{
			// Bars sit at x = i - 2.5, so the six run from -2.5 to 2.5, one unit apart and centred
			// on the equalizer.
			EqualizerBar bar = obj("EqualizerBar" + i, equalizerObject, i - 2.5f, 0).AddComponent<EqualizerBar>();
			bar._Equalizer = equalizer;
			bar._EqualizerUnits = new GameObject[10];
			for(int j = 0;j<10;j++)
			{
				// Ten units per bar are stacked 0.1 apart, from 0 to 0.9 above the bar, all on the
				// shared material.
				bar._EqualizerUnits[j] = obj("Unit" + j, bar.gameObject, 0, 0.1f * j);
				renderer(bar._EqualizerUnits[j], shared);
			}
			equalizer._EqualizerBars[i] = bar;
		}
		GameObject audioBar = obj("AudioBar", equalizerObject, 0, -1);
		renderer(audioBar, new Material("AudioBar")).sharedMaterial.mainTexture = new Texture2D(256, 16);
		equalizer._AudioBar = audioBar.AddComponent<AudioBar>();
		equalizer._TextObject = textMesh("TrackTitle", equalizerObject, "", 0, 1).gameObject;
		equalizer._TextObject2 = textMesh("TrackTime", equalizerObject, "", 3, 1).gameObject;
		equalizer._CurveControl = curve;
		equalizer._ObstacleManager = obstacles;
		equalizer._CameraScr = cameraScr;
		equalizer._ScoreManager = scoreManager;
		// The HUD is passed first, so it shows when the game starts. The loading screen is
		// included so the invalid popup's LoadScreen("LoadingItemManager") can find it.
		equalizer._ScreenManager = screenManager(hud, pause, complete, invalid, loading);
		equalizer._SharedMaterial = shared;
		equalizer._DefaultAudioClip = mTrack;
		// The score manager and the equalizer refer to each other, and both links are set in this
		// builder.
		scoreManager._Equalizer = equalizer;
	}

	static void scoreScene()
	{
		guiCamera();
		ScoreMenuItemManager scores = screen<ScoreMenuItemManager>("BackButton", "GameCenter");
		scores._TrackNames = new GUIText[10];
		scores._TrackScore = new GUIText[10];
		// Ten rows, Name1 to Name10 and Score1 to Score10, are paired by index in the two arrays.
		for(int i = 0;i<10;i++)
		{
			scores._TrackNames[i] = guiText("Name" + (i + 1), scores.gameObject);
			scores._TrackScore[i] = guiText("Score" + (i + 1), scores.gameObject);
		}
	}

	static void storeScene()
	{
		guiCamera();
		// The store reuses MainMenuItemManager with a back button and the remove-ads item, linked
		// the same way as in MenuScene.
		MainMenuItemManager menu = screen<MainMenuItemManager>("BackButton", "RemoveAds");
		menu._RemoveAds = item(menu, "RemoveAds");

		GameObject tray = obj("CarTray", null, 0, -1);
		tray.AddComponent<AudioSource>().clip = mClick;
		// The tray is a screen of its own, a TrayMenu outside any ScreenManager. Its Start calls
		// Init, which gives the car children below their manager.
		tray.AddComponent<TrayMenu>();
		CarSelectTrayDelegate cars = tray.AddComponent<CarSelectTrayDelegate>();
		cars._selectArray = new ChangeTexture[2];
		for(int i = 0;i<2;i++)
		{
			string name = "car" + (i + 1);
			// Cars sit at x = 2i - 1, so car1 is at -1 and car2 at 1.
			GameObject car = obj(name, tray, 2 * i - 1, 0);
			// A plain GUIItem child, so a tap on it reaches TrayMenu, which passes the child's
			// name, "car1" or "car2", to its CallBack.
			car.AddComponent<GUIItem>();
			renderer(car, new Material(name));
			ChangeTexture texture = car.AddComponent<ChangeTexture>();
			// Each car gets its own three textures, named after the car and the state, so the
			// texture name tells which car and which state is shown.
			texture._NormalTexture = new Texture2D(128, 128) { name = name + " normal" };
			texture._SelectedTexture = new Texture2D(128, 128) { name = name + " selected" };
			texture._DisabledTexture = new Texture2D(128, 128) { name = name + " disabled" };
			cars._selectArray[i] = texture;
		}
	}
}
