/*
 * registerAll ties each scene name to a builder. Each builder creates objects with the small
 * helpers obj, text, button, audio and bar, then sets the fields the game's components read, in
 * place of inspector wiring. Objects meant as templates go through Host.prefab before they are
 * stored in prefab fields. Object names matter to Program, whose select command finds objects by
 * name and whose screen command prints them by name.
 */
using System;
using GalneNia.SelectParent;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: builds each scene's objects, components and inspector wiring, as the
/// editor's scene files would. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The scene Program passes to Host.start.
	/// </summary>
	public const string First = "FirstRun";

	public static void registerAll()
	{
		Host.register(First, firstRun);
		// This is the same name that g.selfInstantiate loads additively when no g exists yet.
		Host.register("_InitializationAdditive", initialization);
		Host.register("KTools/DorrarenIntAds/AdScene/DorrarenAdScene", adScene);
		Host.register("MenuMain", menuMain);
		Host.register("game", game);
		Host.register("GainXpMenu", gainXpMenu);
		Host.register("LevelUp", levelUp);
	}

	/// <summary>
	/// The parent is set before SetActive, and without a parent the object stays at the root.
	/// </summary>
	static GameObject obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static Text text(string name, GameObject parent, string value = "", bool active = true)
	{
		Text t = obj(name, parent, active).AddComponent<Text>();
		t.text = value;
		return t;
	}

	/// <summary>
	/// Every button also gets an Image, which Program.screen reads to mark a button as greyed when
	/// its red component is below 1. A non-null label adds a child Text named Label, and an empty
	/// label still adds one.
	/// </summary>
	static Button button(string name, GameObject parent, UnityAction onClick, string label = null)
	{
		Button b = obj(name, parent).AddComponent<Button>();
		b.gameObject.AddComponent<Image>();
		b.onClick.AddListener(onClick);
		if (label != null) text("Label", b.gameObject, label);
		return b;
	}

	/// <summary>
	/// The clip is a placeholder AudioClip named by the given string.
	/// </summary>
	static AudioSource audio(GameObject go, string clip)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = new AudioClip(clip);
		return a;
	}

	static XPBar bar(string name, GameObject parent)
	{
		XPBar b = obj(name, parent).AddComponent<XPBar>();
		b.yellowBar = (RectTransform)obj("Yellow", b.gameObject).transform;
		return b;
	}

	static void firstRun()
	{
		FirstRunScript f = obj("FirstRun").AddComponent<FirstRunScript>();
		f.AndroidAdMobInterstitialID = "ca-app-pub-0000000000000000/0000000000";
		f.GoogleTrackerAppID = "zombies";
		f.gameID = 7;
		f.gameWebVersion = 1;
		f.WebProjectName = "zombies";
		f.tracker_androidKey = "UA-0000000-1";
		f.tracker_winKey = "UA-0000000-2";
		f.ownAdsHavePriority = true;
	}

	static void initialization()
	{
		GameObject go = obj("g");
		// The AudioSource goes on first, since g's Awake looks it up with GetComponent and starts
		// menu music on it.
		audio(go, "none");
		// audio() always sets a clip, so this clears it to leave the source empty and let the
		// music methods in g choose the clip.
		go.GetComponent<AudioSource>().clip = null;
		global::g gc = go.AddComponent<global::g>();
		gc.menuMusic = new AudioClip("menu music");
		gc.gameMusic = new AudioClip("game music");
		gc.zombieSound = new[] { new AudioClip("zombie 1"), new AudioClip("zombie 2"), new AudioClip("zombie 3"), new AudioClip("zombie 4") };
	}

	static void adScene()
	{
		GameObject canvas = obj("Canvas");
		obj("ResizingRect", canvas).AddComponent<ResizingRect>();
		AdImageShower shower = obj("AdImage", canvas).AddComponent<AdImageShower>();
		shower.gameObject.AddComponent<Image>();
		GameObject buttons = obj("AdButtons", canvas);
		ScriptButtonManagement sbm = buttons.AddComponent<ScriptButtonManagement>();
		// The shower and the button manager refer to each other, and the three buttons call the
		// manager's handlers.
		sbm.imageShower = shower;
		shower.adButtons = buttons;
		button("Quit", buttons, sbm.OnClickQuit, "QUIT");
		button("GetGame", buttons, sbm.OnClickGetGame, "GET GAME");
		button("MoreGames", buttons, sbm.OnClickMoreGames, "MORE GAMES");
	}

	static void menuMain()
	{
		GameObject canvas = obj("Canvas");
		MainMenu mm = obj("MainMenu").AddComponent<MainMenu>();
		mm._clip = new AudioClip("start sample");
		text("Title", canvas, "GALVENO").gameObject.AddComponent<AppearFadeIn>();
		button("Play", canvas, mm.OnPlayClick, "PLAY").gameObject.AddComponent<ResizingButtonAnim>();
		// Each wave button carries a StartWaveButton with its wave number, and MainMenu keeps the
		// button object in its matching field.
		mm.wave10Btn = waveButton("Wave10", canvas, 10, mm.OnPlayWave10);
		mm.wave20Btn = waveButton("Wave20", canvas, 20, mm.OnPlayWave20);
		mm.wave30Btn = waveButton("Wave30", canvas, 30, mm.OnPlayWave30);
		mm.windowsKeysText = text("WindowsKeys", canvas, "ARROWS TO MOVE").gameObject;
		button("ZombieDoom", canvas, mm.openZombieDoom, "ZOMBIE DOOM");
		MoreGamesClickComponent more = obj("MoreGamesHolder", canvas).AddComponent<MoreGamesClickComponent>();
		button("MoreGames", canvas, more.OnMoreGamesClick, "MORE GAMES");
		// The popup starts inactive, and its OK button calls OnDismissPopup.
		mm.popupMenu = obj("Popup", canvas, false);
		mm.popupMenu.AddComponent<Animator>();
		mm.popupMenuText = text("PopupText", mm.popupMenu);
		button("Dismiss", mm.popupMenu, mm.OnDismissPopup, "OK");
		GameObject quad = obj("AdQuad");
		quad.AddComponent<Renderer>();
		quad.AddComponent<AdQuadRenderHelper>();
		// LogoText carries AlwaysSelectMyParent, so selecting it, for example with Program's
		// select command, is turned into selecting Logo by SelectParentOnSelection.
		obj("LogoText", obj("Logo")).AddComponent<AlwaysSelectMyParent>();
	}

	static GameObject waveButton(string name, GameObject canvas, int nWave, UnityAction onClick)
	{
		Button b = button(name, canvas, onClick, "WAVE " + nWave);
		b.gameObject.AddComponent<StartWaveButton>().nWave = nWave;
		return b.gameObject;
	}

	static void game()
	{
		GameObject cam = obj("Main Camera");
		cam.AddComponent<Camera>();
		audio(cam, "ambience");

		GameObject player = obj("Player");
		// An x of -3.5 is the middle of PlayerMovement's road range -6.5..-0.5.
		player.transform.position = new Vector3(-3.5f, 0, 0);
		PlayerMovement pm = player.AddComponent<PlayerMovement>();
		audio(player, "shot");
		PlayerFire fire = player.AddComponent<PlayerFire>();
		fire.spawnOffset = new Vector3(0, 1, 1);

		// Blood is turned into a prefab before Bullet refers to it through bloodSplash.
		GameObject blood = Host.prefab(obj("Blood"));
		GameObject bullet = obj("Bullet");
		BulletMove bm = bullet.AddComponent<BulletMove>();
		bm.bloodSplash = new[] { blood };
		BulletPool pool = obj("BulletPool").AddComponent<BulletPool>();
		pool.bulletPrefab = Host.prefab(bullet);
		pool.bulletFolder = obj("Bullets").transform;

		// GUI starts inactive, and the game manager holds it in gui.
		GameObject gui = obj("GUI", null, false);
		_GameManagerComponent gm = obj("GameManager").AddComponent<_GameManagerComponent>();
		gm.scenarioFolder = obj("Scenario").transform;
		gm.scoreText = text("Score", gui);
		gm.player = pm;
		gm.gui = gui;
		gm.fxFolder = obj("FX");
		gm.road = new[] { Host.prefab(obj("RoadSection")) };
		gm.sidewalkLeft = new[] { Host.prefab(obj("SidewalkLeft")) };
		gm.sidewalkRight = new[] { Host.prefab(obj("SidewalkRight")) };
		gm.surroundings = new[] { Host.prefab(obj("Surroundings")) };

		GameObject zombie = obj("Zombie");
		// The tag and layer are set by name. The collider box, centred at y 1 with a height of 2,
		// spans y 0 to 2 above the zombie's origin.
		zombie.tag = "Enemy";
		zombie.layer = LayerMask.NameToLayer("EnemyLayer");
		zombie.AddComponent<ZombieController>();
		zombie.AddComponent<Rigidbody>();
		Collider col = zombie.AddComponent<Collider>();
		col.center = new Vector3(0, 1, 0);
		col.size = new Vector3(1, 2, 1);
		obj("Model", zombie).AddComponent<Animator>();

		GameObject life = obj("Life");
		life.AddComponent<RawImage>();
		life.AddComponent<FadeOutImage>();

		// WaveMenuData is a plain object, not a component, and its texts and black rectangle start
		// hidden.
		WaveMenuData w = new WaveMenuData();
		GameObject livesCam = obj("LivesCamera", null, false);
		w.rtCamera = livesCam.AddComponent<Camera>();
		w.waveCompleteText = text("WaveComplete", gui, "WAVE COMPLETE!", false);
		w.nextWaveText = text("NextWave", gui, "", false);
		w.zombiesMissed = text("ZombiesMissed", gui, "", false);
		w.gameOverText = text("GameOver", gui, "GAME OVER", false);
		w.gameOverText.gameObject.AddComponent<TextBlinker>();
		w.livePrefab = Host.prefab(life);
		w.livesFolder = obj("Lives", gui);
		w.blackRectangle = obj("BlackRectangle", gui, false);
		w.livePos1 = obj("LivePos1", gui);
		// The two life positions sit 10 units apart, at x -5 and x 5.
		w.livePos1.transform.position = new Vector3(-5, 0, 0);
		w.livePos2 = obj("LivePos2", gui);
		w.livePos2.transform.position = new Vector3(5, 0, 0);

		_WaveManager wm = obj("WaveManager").AddComponent<_WaveManager>();
		wm.waveMenuData = w;
		wm.zombieDisappearDistance = -2;
		wm.player = pm;
		wm.playerFire = fire;
		wm.zombiePrefabs = new[] { Host.prefab(zombie) };
	}

	static void gainXpMenu()
	{
		GameObject canvas = obj("Canvas");
		XPMenuController xp = obj("XPMenu").AddComponent<XPMenuController>();
		audio(xp.gameObject, "xp count");
		xp.xpBar = bar("XPBar", canvas);
		xp.scoreText = text("Score", canvas);
		xp.bestScoreText = text("BestScore", canvas, "NEW BEST SCORE!");
		xp.experienceText = text("Experience", canvas);
		xp.toNextLevelText = text("ToNextLevel", canvas);
		xp.levelText = text("Level", canvas);
		xp.levelText.gameObject.AddComponent<ZoomOutOnLevelUp>();
		// Because the label is empty rather than null, the Continue button still gets a Label
		// child, whose text is left empty here.
		xp.continueButton = button("Continue", canvas, xp.OnButtonClick, "");
	}

	static void levelUp()
	{
		audio(obj("Main Camera"), "upgrade");
		GameObject canvas = obj("Canvas");
		LevelUpMenuManager lm = obj("LevelUpMenu").AddComponent<LevelUpMenuManager>();
		lm.continueButton = button("Continue", canvas, lm.OnContinueClicked, "CONTINUE");
		// Index i becomes managedStat. The names follow the order of PlayerAttribute in g.cs:
		// FirePower, FireRate, MaxLives, EnemyCount.
		string[] names = { "FirePower", "FireRate", "Lives", "ReduceEnemies" };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject stat = obj(names[i], canvas);
			text("StatName", stat);
			text("StatSubname", stat);
			// The + button has an empty listener, and its name Button makes Program print it as,
			// for example, "FireRate/Button".
			button("Button", stat, () => { }, "+");
			XPBar b = bar("ProgressBar", stat);
			// The Level text sits inside the progress bar object.
			text("Level", b.gameObject);
			stat.AddComponent<StatManager>().managedStat = i;
		}
	}
}
