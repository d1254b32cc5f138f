/*
 * Drives the game's scenes and components through a simulated engine loop and scripted input, then
 * checks scene state, saved preferences and the text written to the console. The constructor sends
 * console output into a buffer and resets the engine, and both are global, so tests must run one
 * at a time, which the assembly attribute enforces. Menu, Arrive and Game each build on the one
 * before to reach a later point in play. Press and Steps drive raw pointer input frame by frame,
 * while Example.Do takes commands such as tap, wait, aim and hit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the player or the store does, through the scenes that the example builds
/// and the input it reads, then the rules those rest on. What the stand-ins print is read back.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects everything written to the console since this test's constructor ran, so Said holds
	/// the whole run's text and checks use Contains, Matches or counts rather than exact equality.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	string Said => output.ToString();

	public GameTests()
	{
		// xUnit builds a new instance for each test, so this redirect and the engine reset happen
		// before every test; sharing the console across parallel tests would mix their output.
		Console.SetOut(output);
		Engine.Reset();
	}

	/// <summary>
	/// Steps one frame after starting so the menu has had its first update before a test inspects
	/// it or issues commands.
	/// </summary>
	static void Menu(string store = "google")
	{
		Example.Start(store);
		Engine.Step(Example.Frame);
	}

	/// <summary>The game scene, loaded from the menu, before the tutorial.</summary>
	static GameManager Arrive()
	{
		Menu();
		Example.Do("tap Play");
		return Get<GameManager>("Manager");
	}

	/// <summary>The game scene in live play, past the tutorial.</summary>
	static GameManager Game()
	{
		// Tapping the tutorial button alone leaves isGame false; the 0.6 second wait lets the
		// count finish so the manager is in live play, as the tutorial test below checks.
		GameManager manager = Arrive();
		Example.Do("tap TutoButton");
		Example.Do("wait 0.6");
		return manager;
	}

	/// <summary>
	/// First throws if no object has that name and returns the earliest match when several share
	/// it.
	/// </summary>
	static GameObject Obj(string name) => Engine.objects.First(o => o.name == name);
	static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();

	static void Steps(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Step(Example.Frame);
	}

	/// <summary>
	/// Aims the pointer at the object's screen position and holds it for one frame; the hold stays
	/// on, so a caller must clear Input.held to get a release.
	/// </summary>
	static void Press(string name)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(Obj(name).transform.position);
		Input.held = true;
		Steps(1);
	}

	[Fact]
	public void MenuOpensWithAnAdOneTrapAndOneBackground()
	{
		Menu();
		Assert.Contains("AppLovin: interstitial", Said);
		// Exactly one trap form and one background must be active after the first frame, not zero
		// or several.
		Assert.Single(Get<GameManager>("Manager").TrapsForms, form => form.activeSelf);
		Assert.Single(Get<BgManager>("Backgrounds").colorList, background => background.activeSelf);
	}

	[Fact]
	public void PlayLoadsTheGameAndRestartTheMenu()
	{
		Game();
		Assert.Equal("TheGame", Engine.level);
		Example.Do("aim -10 0");
		Example.Do("tap Restart");
		Assert.Equal("TheMenu", Engine.level);
	}

	[Theory]
	[InlineData("google")]
	[InlineData("amazon")]
	[InlineData("ios")]
	[InlineData("noAds")]
	public void RateAndMoreOpenTheLinksOfTheStoreInTheSettings(string store)
	{
		Menu(store);
		Example.Do("tap Rate");
		Example.Do("tap More");
		if (store == "noAds")
			Assert.DoesNotContain("OpenURL", Said);
		else
			Assert.Contains("OpenURL rate:" + store + "\nOpenURL more:" + store + "\n", Said);
	}

	[Fact]
	public void ExitShowsTheAdAtOnceAndQuitsTwoSecondsLaterSavingBest()
	{
		Menu();
		Get<GameManager>("Manager").best = 7;
		Example.Do("tap Exit");
		Assert.Contains("Chartboost: interstitial", Said);
		// At 1.5 seconds the game must not have quit yet, but by 2.1 seconds it has, which
		// brackets the two-second delay.
		Example.Do("wait 1.5");
		Assert.False(Engine.quit);
		Example.Do("wait 0.6");
		Assert.True(Engine.quit);
		Assert.Equal(7, PlayerPrefs.GetInt("best"));
	}

	[Fact]
	public void TheEveryplayToggleShowsAndHidesItsPanel()
	{
		Menu();
		Example.Do("tap EveryPlay");
		Assert.True(Obj("EveryplayPanel").activeSelf);
		Assert.Equal("record off", Get<SpriteRenderer>("EveryPlay").sprite.name);
		Example.Do("tap EveryPlay");
		Assert.False(Obj("EveryplayPanel").activeSelf);
		Assert.Equal("record on", Get<SpriteRenderer>("EveryPlay").sprite.name);
	}

	[Fact]
	public void PromoteOpensItsStoreLink()
	{
		Menu();
		Example.Do("tap Promote");
		Assert.Contains("OpenURL promote:google", Said);
	}

	[Fact]
	public void TheEveryplayButtonsDropDownRecordStopAndCallTheVideoSdk()
	{
		Menu();
		Example.Do("tap EveryPlay");
		Example.Do("tap Dropdown");
		Assert.True(Obj("EveryplayContent").activeSelf);
		Assert.Equal("dropdown off", Get<SpriteRenderer>("Dropdown").sprite.name);
		Example.Do("tap Record");
		Assert.False(Obj("Record").activeSelf);
		Example.Do("tap Stop");
		Assert.True(Obj("Record").activeSelf);
		Assert.False(Obj("Stop").activeSelf);
		foreach (string name in new[] { "Replay", "Share", "Profile" })
			Example.Do("tap " + name);
		// Singleline lets .* cross newlines, so this checks the order of the five SDK calls and
		// not just that each happened.
		Assert.Matches(new Regex("start recording.*stop recording.*play last recording.*share.*show profile", RegexOptions.Singleline), Said);
		Example.Do("tap Dropdown");
		Assert.False(Obj("EveryplayContent").activeSelf);
		Assert.Equal("dropdown on", Get<SpriteRenderer>("Dropdown").sprite.name);
	}

	[Fact]
	public void ATapActsOnceOnItsReleaseThroughTouchInput()
	{
		Menu();
		// While the pointer is held the button only shows its pressed sprite; nothing is opened
		// until the hold ends.
		Press("Rate");
		Steps(1);
		Assert.Equal("Rate pressed", Get<SpriteRenderer>("Rate").sprite.name);
		Assert.DoesNotContain("OpenURL", Said);
		Input.held = false;
		// Three frames after release, exactly one link has been opened, so the release acts once
		// and not on every later frame.
		Steps(3);
		Assert.Single(Regex.Matches(Said, "OpenURL"));
		Assert.Equal("Rate", Get<SpriteRenderer>("Rate").sprite.name);
	}

	[Fact]
	public void SlidingOffAHeldButtonRestoresItsTextAndSpriteButAStaticOneKeepsItsSprite()
	{
		Menu();
		Button button = Get<Button>("Rate");
		button.haveText = true;
		button.text = new GameObject("Label").Add(new TextMesh());
		button.upText = "Rate";
		button.downText = "RATE";
		button.downTextColor = new Color(1, 0, 0, 1);
		Press("Rate");
		Assert.Equal("Rate pressed", Get<SpriteRenderer>("Rate").sprite.name);
		Assert.Equal("RATE", button.text.text);
		Assert.Equal(0, button.text.color.g);
		// Screen origin lies off the button, so this frame counts as sliding away while still
		// held, not as a release.
		Input.mousePosition = new Vector3(0, 0, 0);
		Steps(1);
		Assert.Equal("Rate", button.text.text);
		Assert.Equal("Rate", Get<SpriteRenderer>("Rate").sprite.name);
		// With isStatic set, pressing still swaps in the down text but keeps the normal sprite.
		button.isStatic = true;
		Press("Rate");
		Assert.Equal("RATE", button.text.text);
		Assert.Equal("Rate", Get<SpriteRenderer>("Rate").sprite.name);
	}

	[Fact]
	public void TheTutorialButtonStartsTheCountAndTossesTheFigure()
	{
		GameManager manager = Arrive();
		Example.Do("tap TutoButton");
		Assert.False(Obj("Tutorial").activeSelf);
		Assert.True(Obj("GameUI").activeSelf);
		Assert.False(manager.isGame);
		// The figure is tossed upward at once, before live play begins.
		Assert.True(Get<Rigidbody2D>("Body").velocity.y > 0);
		Example.Do("wait 0.6");
		Assert.True(manager.isGame);
	}

	[Fact]
	public void DraggingStretchesAndTurnsTheArrowAndTheReleaseThrows()
	{
		Game();
		Transform arrow = Obj("Arrow").transform;
		// A wall off the UI layer, under the pointer, does not stop the aim.
		new GameObject("Wall").Add(new BoxCollider { size = new Vector3(1, 100, 0) }).transform.position = new Vector3(-10, 0, 0);
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(-10, 0, 0));
		Input.held = true;
		Steps(2);
		Assert.True(Get<SpriteRenderer>("Arrow").enabled);
		// The aim vector runs from the arrow to the pointer projected ten units into the scene.
		Vector3 look = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10)) - arrow.position;
		// Arrow length is the aim distance over ten and its angle is the aim direction minus 90
		// degrees; a pointer ten units straight left gives scale 1 and atan2 of 180, so 90
		// degrees.
		Assert.Equal(Math.Sqrt(look.x * look.x + look.y * look.y) / 10, arrow.localScale.y, 3);
		Assert.Equal(Math.Atan2(look.y, look.x) * 180 / Math.PI - 90, arrow.eulerAngles.z, 2);
		Rigidbody2D body = Get<Rigidbody2D>("Body");
		Vector2 before = body.velocity;
		Input.held = false;
		Steps(1);
		Assert.False(Get<SpriteRenderer>("Arrow").enabled);
		// The release adds twenty times the aim vector divided by the body's mass to the velocity
		// it already had.
		Assert.Equal(before.x + look.x * 20 / body.mass, body.velocity.x, 3);
		Assert.Equal(before.y + look.y * 20 / body.mass, body.velocity.y, 3);
		Assert.True(Obj("Restart").activeSelf);
		// After the throw, pressing Restart must not bring the aim arrow back.
		Press("Restart");
		Assert.False(Get<SpriteRenderer>("Arrow").enabled);
	}

	[Fact]
	public void TheTimerRunsDownOnlyAfterTheLaunch()
	{
		GameManager manager = Game();
		Example.Do("wait 1");
		// Before the launch a full second passes and the timer stays at 10.
		Assert.Equal(10, manager.timer);
		Example.Do("aim -10 0");
		Example.Do("wait 1.5");
		Assert.True(manager.isLaunched);
		Assert.True(Obj("CloseGate").activeSelf);
		Assert.True(manager.timer < 10);
	}

	[Fact]
	public void AHitInLivePlayFreesTheHeadReddensBleedsSoundsAndScores()
	{
		GameManager manager = Game();
		Get<HingeJoint2D>("Head").enabled = true;
		Example.Do("hit Body Asteroid");
		Assert.False(Get<HingeJoint2D>("Head").enabled);
		Assert.Equal(0.5f, Get<SpriteRenderer>("Body").color.g);
		// One hit spawns three blood copies.
		Assert.Equal(3, Engine.objects.Count(o => o.name == "Blood(Clone)"));
		Assert.Contains("sound: smash", Said);
		// The hit adds a score between 5 and 9.
		Assert.InRange(manager.score, 5, 9);
	}

	[Fact]
	public void AHitOutsideLivePlayFreesTheHeadAndReddensButNeitherScoresNorBleeds()
	{
		GameManager manager = Arrive();
		Example.Do("hit Head weapon");
		Assert.False(Get<HingeJoint2D>("Head").enabled);
		// Outside live play the hit still lowers the blue channel to 0.5, but no score, sound or
		// blood follows.
		Assert.Equal(0.5f, Get<SpriteRenderer>("Head").color.b);
		Assert.Equal(0, manager.score);
		Assert.DoesNotContain("sound", Said);
		Assert.DoesNotContain(Engine.objects, o => o.name == "Blood(Clone)");
	}

	[Fact]
	public void GroundEndsTheRoundOnceWithOneAd()
	{
		GameManager manager = Game();
		Example.Do("hit Body Ground");
		Assert.True(manager.isOver);
		Assert.False(manager.isGame);
		Assert.True(Obj("OverUI").activeSelf);
		// A second ground contact and a further wait must not show a second ad.
		Example.Do("hit Head Ground");
		Example.Do("wait 1.1");
		Assert.Single(Regex.Matches(Said, "Chartboost"));
	}

	[Fact]
	public void TheTimerRunningOutEndsTheRoundWithTheAd()
	{
		GameManager manager = Game();
		Example.Do("aim -10 0");
		// Thirteen seconds covers the ten-second timer plus the time up to the launch.
		Example.Do("wait 13");
		Assert.True(manager.isOver);
		Assert.True(Obj("OverUI").activeSelf);
		Assert.Single(Regex.Matches(Said, "Chartboost"));
	}

	[Fact]
	public void NoChartboostAdForAPlayerWhoPaid()
	{
		Game();
		// The paid flag is set after the round starts, so the round's end, not its start, must
		// read it.
		PlayerPrefs.SetInt("playerMadeAPurchase", 1);
		Example.Do("hit Body Ground");
		Example.Do("wait 1.1");
		Assert.DoesNotContain("Chartboost", Said);
	}

	[Fact]
	public void TheHudShowsScoreBestAndTimeAndBestIsSavedOnceBeaten()
	{
		Menu();
		// Best is set after the menu and before Play so the game scene's HUD reads 3.
		PlayerPrefs.SetInt("best", 3);
		Example.Do("tap Play");
		Example.Do("tap TutoButton");
		Example.Do("wait 0.6");
		Assert.Equal("Best: 3", Get<TextMesh>("Best").text);
		Assert.Equal("10.00", Get<TextMesh>("Timer").text);
		Example.Do("hit Body Asteroid");
		int score = Get<GameManager>("Manager").score;
		Assert.Equal("Score: " + score, Get<TextMesh>("Score").text);
		// Any hit scores at least 5, above the stored 3, so the new score must be saved as best.
		Assert.Equal(score, PlayerPrefs.GetInt("best"));
	}

	[Fact]
	public void AnArrowTriggerPushesThePartLeft()
	{
		Arrive();
		Rigidbody2D body = Get<Rigidbody2D>("Body");
		Engine.Contact("OnTriggerEnter2D", body.gameObject, new GameObject("Dart") { tag = "arrow" });
		// Exact equality holds because the body has no horizontal velocity before the tutorial
		// toss, so the push is a leftward impulse of 20 over the mass.
		Assert.Equal(-20 / body.mass, body.velocity.x);
	}

	[Theory]
	[InlineData("Left", 180, 1)]
	[InlineData("Right", 0, -1)]
	public void AHeldFlipperTurnsUpAndPushesAwayFromItsSideOnlyInItsWindow(string side, float up, int away)
	{
		GameManager manager = Arrive();
		// Only the flipper trap form stays active, so the flipper objects exist and respond.
		manager.TrapsForms.ForEach(form => form.SetActive(form.name == "Flippers"));
		Steps(1);
		Transform fliper = Obj("Fliper" + side).transform;
		float rest = fliper.eulerAngles.z;
		Rigidbody2D body = Get<Rigidbody2D>("Body");
		// Tilting the body first shows that a flipper contact turns it upright again.
		body.transform.eulerAngles = new Vector3(0, 0, 45);
		Press("FliperButton" + side);
		// Four more frames let the held flipper reach its raised angle.
		Steps(4);
		Assert.Equal(up, fliper.eulerAngles.z);
		Engine.Contact("OnCollisionStay2D", fliper.gameObject, body.gameObject);
		Assert.Equal(0, body.transform.eulerAngles.z);
		Assert.Equal(away, Math.Sign(body.velocity.x));
		// Ten frames later the push window has closed, so a second contact leaves the velocity as
		// it was.
		Steps(10);
		Vector2 pushed = body.velocity;
		Engine.Contact("OnCollisionStay2D", fliper.gameObject, body.gameObject);
		Assert.Equal(pushed.x, body.velocity.x);
		Input.held = false;
		// Five frames after release the flipper is back at its resting angle.
		Steps(5);
		Assert.Equal(rest, fliper.eulerAngles.z);
	}

	[Fact]
	public void TheTrampolineSetsTheBodyUprightAndBouncesIt()
	{
		Arrive();
		Rigidbody2D body = Get<Rigidbody2D>("Body");
		body.transform.eulerAngles = new Vector3(0, 0, 45);
		Engine.Contact("OnCollisionEnter2D", body.gameObject, Obj("Trampoline"));
		Assert.Equal(0, body.transform.eulerAngles.z);
		// The bounce is an upward impulse of 300 over the mass, applied after the body is set
		// upright.
		Assert.Equal(300 / body.mass, body.velocity.y);
	}

	[Fact]
	public void TheTheatreSetsABallAtASpotAndACactusOrSpikesOnTheFloorOrTheWall()
	{
		HashSet<string> seen = new HashSet<string>();
		// Forty seeds give enough random draws for every placement to appear at least once.
		for (int seed = 0; seed < 40; seed++)
		{
			Arrive();
			UnityEngine.Random.InitState(seed);
			Steps(1);
			GameObject ball = Engine.objects.Single(o => o.name == "HeartBall(Clone)" || o.name == "IronBall(Clone)");
			GameObject hazard = Engine.objects.Single(o => o.name == "Cactus(Clone)" || o.name == "Spikes(Clone)");
			string at = hazard.name + " " + hazard.transform.position.x + " " + hazard.transform.eulerAngles.z;
			Assert.Contains(at, new[] { "Cactus(Clone) 16.7 0", "Spikes(Clone) 14.1 0", "Spikes(Clone) 17.75 90" });
			Assert.Contains(ball.transform.position.x, new[] { -4f, 4f });
			seen.Add(at);
			seen.Add(ball.name + ball.transform.position.x);
		}
		// Seven distinct entries means all three hazard placements and both ball kinds at both
		// spots were seen.
		Assert.Equal(7, seen.Count);
	}

	[Fact]
	public void BloodSpraysTurnedCopiesThatReddenFlyAlongTheirUpFadeAndGo()
	{
		Arrive();
		GameObject body = Obj("Body");
		body.transform.eulerAngles = new Vector3(0, 0, 30);
		body.GetComponent<BloodEmitter>().canSend = true;
		// Two frames with canSend set give three drops on the tilted body.
		Steps(2);
		List<GameObject> drops = Engine.objects.Where(o => o.name == "Blood(Clone)").ToList();
		Assert.Equal(3, drops.Count);
		foreach (GameObject drop in drops)
		{
			Assert.InRange(-drop.transform.eulerAngles.z - 30, -5, 4);
			Color color = drop.GetComponent<SpriteRenderer>().color;
			Assert.InRange(color.r, 0.3f, 0.8f);
			Assert.True(color.a < 1);
			Vector2 velocity = drop.GetComponent<Rigidbody2D>().velocity;
			Vector3 up = drop.transform.up;
			// A zero cross product puts the velocity along the drop's up vector, and the positive
			// dot product below rules out pointing the opposite way.
			Assert.Equal(0, velocity.x * up.y - velocity.y * up.x, 2);
			Assert.True(velocity.x * up.x + velocity.y * up.y > 0);
		}
		// After 1.1 seconds every drop has faded and removed itself.
		Example.Do("wait 1.1");
		Assert.DoesNotContain(Engine.objects, o => o.name == "Blood(Clone)");
	}

	[Fact]
	public void AnLedLightsOnContactAndFadesButAMenuLedStartsLit()
	{
		GameObject led = new GameObject("LED");
		SpriteRenderer light = led.Add(new SpriteRenderer());
		led.Add(new LED { speed = 2 });
		SpriteRenderer menuLight = new GameObject("MenuLED").Add(new SpriteRenderer());
		menuLight.gameObject.Add(new LED { isMenu = true });
		// With no contact the normal LED starts dark, while the menu LED starts fully lit.
		Engine.Step(0.1f);
		Assert.Equal(0, light.color.a);
		Assert.Equal(1, menuLight.color.a);
		Engine.Contact("OnTriggerStay2D", led, new GameObject("Figure"));
		Assert.Equal(1, light.color.a);
		Engine.Step(0.25f);
		// At speed 2, a quarter second takes alpha from 1 down to 0.5.
		Assert.Equal(0.5f, light.color.a, 3);
		Engine.Step(0.5f);
		// Half a second more would take alpha below zero, and by then the LED is no longer active.
		Assert.False(led.GetComponent<LED>().isActive);
	}

	[Fact]
	public void OnlyAnAsteroidHitFreesAJoint()
	{
		GameObject arm = new GameObject("Arm");
		HingeJoint2D joint = arm.Add(new HingeJoint2D());
		arm.Add(new RemoveJoint());
		Engine.Step(Example.Frame);
		// A weapon-tagged contact leaves the joint enabled; only the asteroid tag disables it.
		Engine.Contact("OnCollisionEnter2D", arm, new GameObject("Blade") { tag = "weapon" });
		Assert.True(joint.enabled);
		Engine.Contact("OnCollisionEnter2D", arm, new GameObject("Rock") { tag = "asteroid" });
		Assert.False(joint.enabled);
	}

	[Fact]
	public void TheRotatingArrowPointsAtTheTargetAtStartAndWhileHeld()
	{
		GameObject target = new GameObject("Goal") { tag = "target" };
		target.transform.position = new Vector3(0, 5, 0);
		Transform pointer = new GameObject("Pointer").Add(new RotateArrow()).transform;
		Steps(1);
		// A target straight above gives 90 degrees at start.
		Assert.Equal(90, pointer.eulerAngles.z, 3);
		target.transform.position = new Vector3(-5, 0, 0);
		Steps(1);
		// Moving the target without a hold does not turn the arrow.
		Assert.Equal(90, pointer.eulerAngles.z, 3);
		Input.held = true;
		Steps(1);
		// While the pointer is held, it turns to face the target at the left, 180 degrees.
		Assert.Equal(180, pointer.eulerAngles.z, 3);
	}

	[Fact]
	public void TheCameraFollowsTheBody()
	{
		Game();
		Vector3 camera = Obj("Camera").transform.position, body = Obj("Body").transform.position;
		// The camera sits on the body's x and y at depth -10.
		Assert.Equal((body.x, body.y, -10f), (camera.x, camera.y, camera.z));
	}

	[Fact]
	public void TheOutlineCopiesItsText()
	{
		Game();
		Assert.Equal("Score: 0", Get<TextMesh>("ScoreOutline").text);
	}

	[Fact]
	public void AHeartIsDrawnEveryTimeBetweenSeconds()
	{
		GameObject heart = Engine.Prefab(new GameObject("Heart"));
		new GameObject("Drawer").Add(new DrawHeart { heart = heart, timeBetween = 0.2f });
		// Ten steps of 0.1 cover one second of play.
		for (int i = 0; i < 10; i++)
			Engine.Step(0.1f);
		Assert.Equal(3, Engine.objects.Count(o => o.name == "Heart(Clone)"));
	}

	[Fact]
	public void DraggingMovesThePartInItsPlaneAndAnyReleaseFreesTheHead()
	{
		GameObject eye = new GameObject("Eye") { tag = "MainCamera" };
		eye.transform.position = new Vector3(0, 0, -10);
		Camera camera = eye.Add(new Camera());
		HingeJoint2D head = new GameObject("Head").Add(new HingeJoint2D());
		GameObject part = new GameObject("Part");
		part.Add(new BoxCollider { size = new Vector3(2, 2, 0) });
		part.Add(new DragObject { head = head });
		Input.mousePosition = camera.WorldToScreenPoint(new Vector3(0, 0, 0));
		Input.held = true;
		// The first held frame grabs the part under the pointer at the origin; the next frame
		// drags it.
		Steps(1);
		Input.mousePosition = camera.WorldToScreenPoint(new Vector3(3, 4, 0));
		Steps(1);
		Assert.Equal(3, part.transform.position.x, 3);
		Assert.Equal(4, part.transform.position.y, 3);
		// Depth stays 0, so the drag keeps the part in its own plane.
		Assert.Equal(0, part.transform.position.z);
		Assert.True(head.enabled);
		Input.held = false;
		Steps(1);
		// Releasing the drag disables the head joint.
		Assert.False(head.enabled);
	}

	[Fact]
	public void ADestroyedFigureExplodesAtItsSpotAndTheExplosionRemovesItself()
	{
		// The Manager-tagged object is created first so the figure's removal runs with a manager
		// present.
		new GameObject("Manager") { tag = "Manager" };
		GameObject explosion = Engine.Prefab(new GameObject("Explosion"));
		explosion.Add(new DestroyWhenDone());
		GameObject spot = new GameObject("Spot");
		spot.transform.position = new Vector3(3, 2, 0);
		new GameObject("Guy").Add(new HurtScreams { isDestroy = true, life = 0.12f, explosion = explosion, pos = spot.transform });
		// The figure survives two frames and is gone after the third, once its life has run out.
		Steps(2);
		Assert.NotNull(GameObject.Find("Guy"));
		Steps(1);
		Assert.Null(GameObject.Find("Guy"));
		GameObject boom = GameObject.Find("Explosion(Clone)");
		Assert.Equal(3, boom.transform.position.x);
		boom.SendMessage("DestroyThis");
		Steps(1);
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		// No line containing Error was written at any point in the run.
		Assert.DoesNotContain("Error", Said);
	}

	[Fact]
	public void GoogleBillingStartsWithTheKeyAndQueriesTheInventoryOnceSupported()
	{
		Menu("google");
		// Billing starts with its key, reports support, and only then queries the inventory.
		Assert.Matches(new Regex("init google-key.*billingSupportedEvent.*query inventory 5000wrongwaydodge", RegexOptions.Singleline), Said);
	}

	[Fact]
	public void AmazonBillingAsksForTheItemDataFiveSecondsLater()
	{
		Menu("amazon");
		// At 4.8 seconds no request has been made; by 5.1 seconds its finished event has fired.
		Example.Do("wait 4.8");
		Assert.DoesNotContain("item data request", Said);
		Example.Do("wait 0.3");
		Assert.Contains("itemDataRequestFinishedEvent", Said);
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothingAndAPaidOneTheCashOfAKnownPack()
	{
		Menu("google");
		// Consuming a product that was never paid for fails and leaves the paid flag at 0.
		GameObject.Find("IAPPersistentObject").SendMessage("TryToConsumeProduct", "5000wrongwaydodge");
		Assert.Contains("purchaseFailedEvent: unpaid 5000wrongwaydodge", Said);
		Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
		// Raising the success event directly grants the cash for a known pack, sets the paid flag
		// and removes the banners.
		GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "5000wrongwaydodge" });
		Assert.Equal(1, PlayerPrefs.GetInt("playerMadeAPurchase"));
		Assert.Equal(5000, PlayerPrefs.GetInt("totalCash"));
		Assert.Contains("Amazon ads: hide banner", Said);
		Assert.Contains("AdMob: destroy banner", Said);
		// An unknown product id adds no cash.
		GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "unknown" });
		Assert.Equal(5000, PlayerPrefs.GetInt("totalCash"));
	}

	[Fact]
	public void AnAmazonPurchaseFailureReachesItsHandler()
	{
		Menu("amazon");
		GameObject.Find("IAPPersistentObject").SendMessage("TryToConsumeProduct", "5000wrongwaydodge");
		Assert.Contains("Amazon billing: purchaseFailedEvent: unpaid 5000wrongwaydodge", Said);
		Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
	}

	[Theory]
	[InlineData("amazon", 0, true)]
	[InlineData("google", 0, false)]
	[InlineData("amazon", 1, false)]
	public void TheAmazonBannerShowsOnlyOnAmazonForAPlayerWhoHasNotPaid(string store, int paid, bool shown)
	{
		Example.Start(store);
		// The paid flag is set between start and the first frame so the banner check on that frame
		// sees it.
		PlayerPrefs.SetInt("playerMadeAPurchase", paid);
		Engine.Step(Example.Frame);
		Assert.Equal(shown, Said.Contains("Amazon ads: init amazon-ads-id"));
		Assert.Equal(shown, Said.Contains("Amazon ads: show banner"));
	}
}
