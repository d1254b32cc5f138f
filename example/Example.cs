// The example plays the engine's part: it builds the scenes "TheMenu" and "TheGame" from the
// project's own classes on the stand-in engine (art and sounds are named placeholders), runs their
// frames, and reads the player's input and the physics' contacts as lines on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps no state but the store name, and Menu and Game build every part of their scene, so each
/// load has new components; only the objects that DontDestroyOnLoad marks carry over from one load
/// to the next.
/// </summary>
public static class Example
{
	/// <summary>
	/// Seconds per frame. Each Step advances the clock by this much, and Frames divides by it, so
	/// one second is 20 frames.
	/// </summary>
	public const float Frame = 0.05f;
	/// <summary>
	/// The appstore given to Start. Menu reads it each time the menu is rebuilt, so a reload keeps
	/// the same store.
	/// </summary>
	static string store;

	static void Main(string[] args)
	{
		// With no argument the store is "google". Load has already run Awake and OnEnable, so this
		// first Step runs Start and the first Update of the menu's behaviours before anything is
		// printed.
		Start(args.Length > 0 ? args[0] : "google");
		Engine.Step(Frame);
		Console.WriteLine(Shown());
		string line;
		// The loop ends at the end of input, or when a behaviour calls Application.Quit, which
		// sets Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Do(line);
			Console.WriteLine(Shown());
		}
	}

	/// <summary>Starts anew with the menu, whose StoreSettings name appstore; the first frame is the caller's.</summary>
	public static void Start(string appstore)
	{
		Engine.Reset();
		store = appstore;
		// Engine.Load calls build on every scene change, including a LoadLevel that is carried out
		// at the end of a Step. Any name other than TheMenu builds the game scene.
		Engine.build = scene => { if (scene == "TheMenu") Menu(); else Game(); };
		Engine.Load("TheMenu");
	}

	/// <summary>One command: tap NAME, hold NAME SECONDS, aim X Y, hit NAME OTHER, wait SECONDS.</summary>
	public static void Do(string line)
	{
		// Repeated spaces are dropped, so "tap  Play" still works. An empty line leaves word
		// empty, and word[0] then throws IndexOutOfRangeException, which prints the usage.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (word[0])
			{
				// A tap keeps the pointer held over the object for one frame and releases it on
				// the next. TouchInput therefore sees a down frame and then an up frame there.
				case "tap": Press(Camera.main.WorldToScreenPoint(Named(word[1]).transform.position), 1); break;
				// For example, "hold Play 1.5" gives Frames("1.5") = round(1.5 / 0.05) = 30 held
				// frames, followed by one release frame.
				case "hold": Press(Camera.main.WorldToScreenPoint(Named(word[1]).transform.position), Frames(word[2])); break;
				// X and Y are world units. They are turned into a screen point, so the press lands
				// wherever that world point is on screen, and it is held for two frames.
				case "aim": Press(Camera.main.WorldToScreenPoint(new Vector3(Number(word[1]), Number(word[2]), 0)), 2); break;
				// Each object gets OnCollisionEnter2D with the other as the Collision2D's
				// gameObject. One frame then runs so that the reactions show in the next Shown.
				case "hit": Engine.Contact("OnCollisionEnter2D", Named(word[1]), Named(word[2])); Engine.Step(Frame); break;
				// "wait 0.02" rounds to 0 frames and runs nothing; a negative time also runs
				// nothing.
				case "wait": for (int i = Frames(word[1]); i > 0; i--) Engine.Step(Frame); break;
				default: throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			// Only these errors are caught: an unknown command, a missing argument, a number that
			// cannot be parsed, or a name that neither Find nor FindWithTag matches. Any other
			// exception from game code leaves Do and ends Main.
			Console.WriteLine("commands: tap NAME, hold NAME SECONDS, aim X Y, hit NAME OTHER (a name or a tag), wait SECONDS");
		}
	}

	/// <summary>What the screen shows: the level, the HUD texts and which parts of the UI are up.</summary>
	public static string Shown()
	{
		// Only objects active in the hierarchy count, so the HUD under an inactive GameUI is left
		// out.
		IEnumerable<GameObject> shown = Engine.objects.Where(o => o.activeInHierarchy);
		// A HUD text is any object that has a ContourText. Its own TextMesh is printed; the
		// outline child has a TextMesh but no ContourText, so it is skipped.
		string hud = string.Join(" | ", shown.Where(o => o.GetComponent<ContourText>() != null).Select(o => o.GetComponent<TextMesh>().text));
		// Intersect keeps the order in which the objects come and drops repeated names, so two
		// active objects named Stop print once.
		string ui = string.Join(" ", shown.Select(o => o.name).Intersect(new[] { "Tutorial", "GameUI", "OverUI", "Restart", "CloseGate", "EveryplayPanel", "EveryplayContent", "Stop" }));
		return "[" + Engine.level + "] " + hud + " " + ui;
	}

	/// <summary>
	/// The word is tried as a name first, then as a tag, among active objects only. If neither
	/// matches, FormatException makes Do print the usage.
	/// </summary>
	static GameObject Named(string name) => GameObject.Find(name) ?? GameObject.FindWithTag(name) ?? throw new FormatException();
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
	/// <summary>
	/// For example, "0.12" / 0.05 = 2.4, which rounds to 2 frames.
	/// </summary>
	static int Frames(string seconds) => (int)Math.Round(Number(seconds) / Frame);

	/// <summary>
	/// The button stays held for the given number of Steps, then one more Step runs with it
	/// released. Input.wasHeld is updated at the end of each Step, so the first held Step reports
	/// GetMouseButtonDown and the release Step reports GetMouseButtonUp.
	/// </summary>
	static void Press(Vector3 screenPoint, int frames)
	{
		Input.mousePosition = screenPoint;
		Input.held = true;
		for (int i = 0; i < frames; i++)
			Engine.Step(Frame);
		Input.held = false;
		Engine.Step(Frame);
	}

	/// <summary>
	/// Buttons sit 4 units apart in a row at y 6, and their boxes are 3 wide, so they never
	/// overlap. The Everyplay panel and its content start inactive, and Record and Stop share one
	/// spot, with Stop hidden.
	/// </summary>
	static void Menu()
	{
		Cam();
		// The menu's GameManager is built with isMenu true and no body, so its trap forms get a
		// null dudeBody.
		UImanager ui = Manager(new GameManager(), true, null);
		ButtonObj("Play", null, -10, 6).Add(new BasicUIButton { uiManager = ui, isPlay = true });
		ButtonObj("Rate", null, -6, 6).Add(new BasicUIButton { uiManager = ui, isRate = true });
		ButtonObj("More", null, -2, 6).Add(new BasicUIButton { uiManager = ui, isMore = true });
		ButtonObj("Exit", null, 2, 6).Add(new BasicUIButton { uiManager = ui, isExit = true });
		// storeList gets one entry per build, formed from the store that Start chose.
		ButtonObj("Promote", null, 6, 6).Add(new BasicUIButton { uiManager = ui, isPromote = true, storeList = { "promote:" + store } });
		GameObject panel = Obj("EveryplayPanel", null, 0, 0, false), content = Obj("EveryplayContent", panel, 0, 0, false);
		ButtonObj("EveryPlay", null, 10, 6).Add(new BasicUIButton { uiManager = ui, isEveryPlay = true, everyPlayObject = panel, onRecord = Art("record on"), offRecord = Art("record off") });
		ButtonObj("Dropdown", panel, 10, 2).Add(new EveryPlayButtons { isParent = true, everyplayContent = content, on = Art("dropdown on"), off = Art("dropdown off") });
		GameObject record = ButtonObj("Record", content, -10, -2), stop = ButtonObj("Stop", content, -10, -2, false);
		record.Add(new EveryPlayButtons { isRecord = true, stopButton = stop });
		stop.Add(new EveryPlayButtons { isStop = true, recordButton = record });
		ButtonObj("Replay", content, -6, -2).Add(new EveryPlayButtons { isReplay = true });
		ButtonObj("Share", content, -2, -2).Add(new EveryPlayButtons { isShare = true });
		ButtonObj("Profile", content, 2, -2).Add(new EveryPlayButtons { isProfile = true });
		GameObject backgrounds = Obj("Backgrounds");
		backgrounds.Add(new BgManager { colorList = { Obj("Bg0", backgrounds, 0, 0, false), Obj("Bg1", backgrounds, 0, 0, false), Obj("Bg2", backgrounds, 0, 0, false) } });
		Obj("StoreSettings").Add(new StoreSettings
		{
			appstore = store, amazon_amazonAdsID = "amazon-ads-id",
			rateGameLink_googlePlay = "rate:google", rateGameLink_amazon = "rate:amazon", rateGameLink_ios = "rate:ios",
			moreGamesPage_googlePlay = "more:google", moreGamesPage_amazon = "more:amazon", moreGamesPage_ios = "more:ios",
		});
		// The persistent objects come with the first menu only; they outlive the loads after it.
		if (GameObject.Find("IAPPersistentObject") == null)
		{
			// The same four product ids serve both the Google and the Amazon store.
			string[] packs = { "5000wrongwaydodge", "50000wrongwaydodge", "500000wrongwaydodge", "5000000wrongwaydodge" };
			Obj("ChartboostPersistentObject").Add(new ChartboostPersistentObject());
			Obj("IAPPersistentObject").Add(new IAPPersistentObject { googleBase64Key = "google-key", googleIABProductIDs = packs, amazonProductIDs = packs });
			Obj("AmazonAdsPersistentObject").Add(new AmazonAdsPersistentObject());
		}
	}

	/// <summary>
	/// The scream is built before the manager, and the manager before Manager(), because Manager
	/// sets isMenu and TrapsForms on it. Nothing wakes until build returns and Load calls Wake, so
	/// all of this wiring is in place before any Awake.
	/// </summary>
	static void Game()
	{
		GameObject cam = Cam();
		// The game's UI rides on the camera, which follows the figure.
		GameObject blood = Engine.Prefab(Obj("Blood"));
		blood.Add(new SpriteRenderer());
		blood.Add(new Rigidbody2D());
		blood.Add(new BloodPixel());
		GameObject guy = Obj("Guy");
		guy.Add(new AudioSource());
		HurtScreams scream = guy.Add(new HurtScreams { WithBlood = true, smash = new AudioClip { name = "smash" }, screams = { new AudioClip { name = "scream" } } });
		// The head sits 2 units above the guy and the body at the guy's origin; only the head gets
		// a HingeJoint2D.
		scream.head = Part("Head", guy, 2, blood, false);
		scream.head.Add(new HingeJoint2D());
		scream.body = Part("Body", guy, 0, blood, true);
		scream.pos = scream.body.transform;
		cam.Add(new CameraPush { players = { scream.body } });
		GameObject gameUI = Obj("GameUI", cam, 0, 0, false);
		// CloseGate is a root object at x -12 rather than a child of the camera. Restart starts
		// hidden on the camera, and the three HUD texts sit under GameUI at x -10, 0 and 10.
		GameManager manager = new GameManager
		{
			timer = 10, scream = scream, tutoObj = Obj("Tutorial", cam), gameUI = gameUI, overUI = Obj("OverUI", cam, 0, 0, false),
			closeGate = Obj("CloseGate", null, -12, 0, false), restartBut = ButtonObj("Restart", cam, 12, 6, false),
			scoreText = Hud("Score", gameUI, -10), bestText = Hud("Best", gameUI, 0), timerText = Hud("Timer", gameUI, 10),
		};
		// The scream and the manager refer to each other, so this back link can only be set once
		// both exist.
		scream.manager = manager;
		// Passing the body's transform gives the trampoline and the flippers the figure's body.
		UImanager ui = Manager(manager, false, scream.body.transform);
		manager.restartBut.Add(new BasicUIButton { uiManager = ui, isPlay = true });
		ButtonObj("TutoButton", manager.tutoObj, 0, 6).Add(new BasicUIButton { uiManager = ui, isTuto = true });
		GameObject arrow = Obj("Arrow");
		arrow.Add(new SpriteRenderer { enabled = false });
		arrow.Add(new Arrow { cam = cam.GetComponent<Camera>(), manager = manager, scream = scream, lay = new LayerMask { value = 32 } });
		Obj("Theatre").Add(new TheatreSetup
		{
			makeItFallPos1 = new Vector3(-4, 12, 0), makeItFallPos2 = new Vector3(4, 12, 0),
			heartBall = Engine.Prefab(Obj("HeartBall")), ironBall = Engine.Prefab(Obj("IronBall")),
			spikes = Engine.Prefab(Obj("Spikes")), cactus = Engine.Prefab(Obj("Cactus")),
		});
		// These three are reached by tag through the hit command. For example, "hit Body ground":
		// Find("ground") matches no name, so FindWithTag picks Ground.
		Obj("Ground", null, 0, -10).tag = "ground";
		Obj("Asteroid", null, -20, 5).tag = "asteroid";
		Obj("Weapon", null, -20, -5).tag = "weapon";
	}

	/// <summary>
	/// The MainCamera tag lets Camera.main find this camera. The z of -10 puts the camera in front
	/// of the scene: rays run along +z, so an object at z 0 lies 10 away, within TouchInput's limit
	/// of 100.
	/// </summary>
	static GameObject Cam()
	{
		GameObject cam = Obj("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.Add(new Camera());
		cam.Add(new TouchInput());
		return cam;
	}

	/// <summary>
	/// One object tagged Manager carries the GameManager, the AdsCaller, an AudioSource and the
	/// UImanager. The UImanager is returned so that the buttons can be wired to it.
	/// </summary>
	static UImanager Manager(GameManager manager, bool isMenu, Transform dudeBody)
	{
		GameObject o = Obj("Manager");
		o.tag = "Manager";
		manager.isMenu = isMenu;
		manager.TrapsForms = Traps(dudeBody);
		o.Add(manager);
		o.Add(new AdsCaller());
		o.Add(new AudioSource());
		return o.Add(new UImanager { isMenu = isMenu });
	}

	/// <summary>
	/// Both forms start inactive: the flippers, and a trampoline at y -8 with an upward force of
	/// 300. The list order is the order the GameManager gets as TrapsForms.
	/// </summary>
	static List<GameObject> Traps(Transform dudeBody)
	{
		GameObject flippers = Obj("Flippers", null, 0, 0, false), trampoline = Obj("TrampolineForm", null, 0, 0, false);
		Flipper(flippers, "Left", true, 150, dudeBody);
		Flipper(flippers, "Right", false, 30, dudeBody);
		Obj("Trampoline", trampoline, 0, -8).Add(new Trampoline { xForce = 0, yForce = 300, dudeBody = dudeBody });
		return new List<GameObject> { flippers, trampoline };
	}

	/// <summary>
	/// The left flipper is at x -6 and rests at 150 degrees; the right one is at x 6 and rests at
	/// 30. Each control button sits at twice that x, so at -12 or 12, and at y -6.
	/// </summary>
	static void Flipper(GameObject form, string side, bool isLeft, float rest, Transform dudeBody)
	{
		float x = isLeft ? -6 : 6;
		GameObject fliper = Obj("Fliper" + side, form, x, -8);
		fliper.transform.eulerAngles = new Vector3(0, 0, rest);
		Flipers f = fliper.Add(new Flipers { isLeft = isLeft, dudeBody = dudeBody, life = 0.5f });
		ButtonObj("FliperButton" + side, form, 2 * x, -6).Add(new FlipersControl { fliper = f });
	}

	/// <summary>
	/// Each part has a mass of 20, emits 3 blood copies per emission, and is marked as the head or
	/// the body, never both.
	/// </summary>
	static GameObject Part(string name, GameObject guy, float y, GameObject blood, bool isBody)
	{
		GameObject part = Obj(name, guy, 0, y);
		part.Add(new SpriteRenderer { sprite = Art(name) });
		part.Add(new Rigidbody2D { mass = 20 });
		part.Add(new BloodEmitter { bloodPref = blood, num = 3 });
		part.Add(new HurtBehavior { isBody = isBody, isHead = !isBody });
		return part;
	}

	/// <summary>
	/// The text sits at y 9 under its parent. Its outline is a child at the same spot with a
	/// TextMesh of its own, held in ContourText.contour. The TextMesh returned here is the main
	/// one, which Shown reads.
	/// </summary>
	static TextMesh Hud(string name, GameObject parent, float x)
	{
		GameObject text = Obj(name, parent, x, 9);
		text.Add(new ContourText { contour = Obj(name + "Outline", text).Add(new TextMesh()) });
		return text.Add(new TextMesh());
	}

	/// <summary>
	/// The 3 by 2 box is centred on the button and tested in x and y only. The two sprites are
	/// named NAME and "NAME pressed".
	/// </summary>
	static GameObject ButtonObj(string name, GameObject parent, float x, float y, bool active = true)
	{
		GameObject o = Obj(name, parent, x, y, active);
		o.layer = 5; // the UI layer, which the arrow's mask (32) holds
		o.Add(new SpriteRenderer { sprite = Art(name) });
		o.Add(new BoxCollider { size = new Vector3(3, 2, 0) });
		o.Add(new Button { upSprite = Art(name), downSprite = Art(name + " pressed") });
		return o;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to the parent.
	/// SetActive(false) on a new object calls OnDisable on nothing, because no behaviour is live
	/// yet.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// A sprite here is only a name.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };
}
