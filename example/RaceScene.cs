// The race scenes: one layout for every level. A track in the XY plane: the start at the left of a
// lower lane heading right, a turn at the right end (with the off-track trigger beyond it), an upper
// lane back to the left over StartLine, which by then is the finish.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Only the race built under this name gets lastLevel set to true on its end menu. Level7 and
	/// the two car scenes, which also go through Race, get false.
	/// </summary>
	public const string LastLevelWithNext = "Level6";
	public const string WheelCarScene = "WheelCar";
	public const string BouncyCarScene = "BouncyCar";

	/// <summary>
	/// Registers nine scenes that share the Race layout: Level1 to Level7 with the scripted Car,
	/// and two scenes that differ only in the car factory they pass in.
	/// </summary>
	static void RegisterRaces()
	{
		// level is declared inside the loop body, so each lambda captures its own copy. If the
		// lambdas captured i instead, every scene would build its name from 8, the value i holds
		// once the loop ends.
		for (int i = 1; i <= 7; i++)
		{
			string level = "Level" + i;
			Engine.Register(level, () => Race(level, Car));
		}
		Engine.Register(WheelCarScene, () => Race(WheelCarScene, WheelCar));
		Engine.Register(BouncyCarScene, () => Race(BouncyCarScene, BouncyCar));
	}

	/// <summary>
	/// Adds a new 3D BoxCollider on every call and never reuses one. The depth is fixed at 2.
	/// </summary>
	static BoxCollider Box(GameObject go, float width, float height, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 2);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Reuses an Animator already on the object, so the countdown's two calls put both clips on one
	/// Animator. It returns that Animator so a caller can chain SetBool, as the stars do.
	/// </summary>
	static Animator Clip(GameObject go, string state, string condition, bool when, float length, params (float, string)[] events)
	{
		Animator animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
		animator.AddClip(state, condition, when, length, events);
		return animator;
	}

	/// <summary>
	/// Walls are solid rather than triggers, use the 3D box and carry the "wall" tag. Race reads
	/// the BoxCollider back from the returned object for the temporary walls.
	/// </summary>
	static GameObject Wall(string name, float x, float y, float width, float height)
	{
		GameObject wall = Make(name, x, y);
		wall.tag = "wall";
		Box(wall, width, height);
		return wall;
	}

	/// <summary>
	/// Unlike Wall, a trigger gets a 2D box, and it can take a parent, as CheckPointTrigger does.
	/// </summary>
	static GameObject Trigger(string name, float x, float y, float width, float height, Transform parent = null)
	{
		GameObject go = Make(name, x, y, 0, parent);
		Box2D(go, width, height, true);
		return go;
	}

	/// <summary>The car that the levels use, moved by its own script; its forward axis lies along +x.</summary>
	static GameObject Car()
	{
		GameObject car = CarBody();
		// Kinematic, so the physics step does not move this body itself.
		car.AddComponent<Rigidbody>().isKinematic = true;
		Source(car, "engine");
		CarControllerWithoutPhysics drive = car.AddComponent<CarControllerWithoutPhysics>();
		drive.maxSpeed = 10;
		drive.acceleration = 0.5f;
		drive.rotation = 40;
		drive.bumpForce = 0.5f;
		// Three empty children per side: the _01 and Turn1 set at x 0.3, the _02 and Turn2 set at
		// x -0.3.
		foreach (string name in new[] { "front_rim_01", "polySurface4", "WheelTurn1" }) Make(name, 0.3f, 0, 0.3f, car.transform);
		foreach (string name in new[] { "front_rim_02", "polySurface6", "WheelTurn2" }) Make(name, -0.3f, 0, 0.3f, car.transform);
		Make("CenterOfMass", 0, 0, 0, car.transform);
		// Trigger boxes 0.4 wide at x -0.5 and 0.5. Only the one at -0.5 has isLeftSide set to
		// true.
		GameObject left = Make("SideColliderLeft", -0.5f, 0, 0, car.transform);
		Box(left, 0.4f, 0.4f, true);
		left.AddComponent<SideCollider>().isLeftSide = true;
		GameObject right = Make("SideColliderRight", 0.5f, 0, 0, car.transform);
		Box(right, 0.4f, 0.4f, true);
		right.AddComponent<SideCollider>().isLeftSide = false;
		return car;
	}

	/// <summary>car_fbx at the start with a 3D and a 2D box. Its rotation turns the model's forward (z)
	/// to +x and its up to +z, away from the camera.</summary>
	static GameObject CarBody()
	{
		// (-16, -3) is the start: on the lower lane's centre line and left of StartLine at x -13.
		// A car heading right therefore crosses StartLine first, and the car tests expect this
		// position back after a replay.
		GameObject car = Make("car_fbx", -16, -3);
		car.tag = "Player";
		car.transform.rotation = Quaternion.Euler(0, 90, 90);
		Box(car, 0.8f, 0.8f);
		Box2D(car, 0.8f, 0.8f);
		return car;
	}

	/// <summary>The car driven through WheelColliders. There are no wheel physics here, so the host sets
	/// it rolling toward the outer wall; it moves once released.</summary>
	static GameObject WheelCar()
	{
		GameObject car = CarBody();
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.isKinematic = true;
		// Set while the body is still kinematic. -y points from the lower lane at y -3 toward
		// WallBottom at y -6.
		body.velocity = new Vector3(0, -2, 0);
		car.AddComponent<AudioSource>();
		car.AddComponent<PushCar>();
		CarController drive = car.AddComponent<CarController>();
		string[] names = { "WheelFrontLeft", "WheelFrontRight", "WheelRearLeft", "WheelRearRight" };
		Transform[] wheels = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Even indices get x 0.3 and are the left wheels; indices 0 and 1 get 0.3 as the
			// fourth argument and are the fronts. This gives FrontLeft (0.3, 0, 0.3), FrontRight
			// (-0.3, 0, 0.3), RearLeft (0.3, 0, -0.3) and RearRight (-0.3, 0, -0.3), in the order
			// of names.
			GameObject wheel = Make(names[i], i % 2 == 0 ? 0.3f : -0.3f, 0, i < 2 ? 0.3f : -0.3f, car.transform);
			wheel.AddComponent<WheelCollider>();
			Box(wheel, 0.3f, 0.3f);
			wheel.AddComponent<LeftWheelCollides>().isLeftWheel = i % 2 == 0;
			if (i % 2 == 1) wheel.AddComponent<RightWheelCollides>();
			wheels[i] = wheel.transform;
		}
		drive.frontWheels = new[] { wheels[0], wheels[1] };
		drive.rearWheels = new[] { wheels[2], wheels[3] };
		return car;
	}

	/// <summary>The 2D car, pushed along its local -x, which the rotation lays along +x, with the track
	/// borders that brake it: a trigger and a solid one across the lower lane.</summary>
	static GameObject BouncyCar()
	{
		GameObject car = CarBody();
		car.transform.rotation = Quaternion.Euler(0, 0, 180);
		car.AddComponent<Rigidbody2D>();
		car.AddComponent<AudioSource>();
		car.AddComponent<CarControllerBouncy>();
		// Both borders are 5 tall, spanning the lower lane. Coming from the start at x -16, the
		// car meets the trigger at x -6 before the solid one at x 4.
		Trigger("BorderTrigger", -6, -3, 0.5f, 5).AddComponent<CarTrackColliderBouncy>();
		GameObject solid = Make("BorderSolid", 4, -3);
		Box2D(solid, 0.5f, 5);
		solid.AddComponent<CarTrackColliderBouncy>();
		return car;
	}

	/// <summary>
	/// Builds every race scene the same way. level sets lastLevel and the GameController's
	/// levelName, and makeCar is the only other difference.
	/// </summary>
	static void Race(string level, System.Func<GameObject> makeCar)
	{
		Sprite(Make("level", 0, 0, 10), 40, 16);
		GameObject cam = MainCamera("Camera", 0, 0);
		CameraFollow follow = cam.AddComponent<CameraFollow>();
		follow.orthoSize = 5;
		RaceAudioController sounds = Make("AudioController", 0, 0).AddComponent<RaceAudioController>();
		sounds.positiveStarSound = new AudioClip("star");
		sounds.crashSound = new AudioClip("crash");
		sounds.carStartUpSound = new AudioClip("startup");
		sounds.crowdCheersSound = new AudioClip("cheers");

		GameObject end = Make("EndMenu", 0, 0);
		// 17.8 by 10 is a 16:9 area ten units tall, the height an orthographic size of 5 gives.
		// Alpha 0.75 leaves the level visible behind it.
		Sprite(Make("Black", 0, 0, -4, end.transform), 17.8f, 10).color = new Color(0, 0, 0, 0.75f);
		Make("ScoreText", 0.5f, 0.5f, 0, end.transform).AddComponent<GUIText>().fontSize = 40;
		foreach (string name in new[] { "MenuButton", "NextButton", "ReplayButton" })
		{
			GameObject button = Make(name, 0, 0, -5, end.transform);
			Sprite(button, 1, 1);
			Box2D(button, 1, 1);
		}
		for (int i = 1; i <= 3; i++)
		{
			GameObject star = Make("StarScore" + i, 0, 0, -5, end.transform);
			Sprite(star, 1, 1);
			star.AddComponent<Animator>();
		}
		EndMenuController endMenu = end.AddComponent<EndMenuController>();
		endMenu.menuPos = new Vector3(-0.15f, -0.25f, -5);
		endMenu.replayPos = new Vector3(0, -0.25f, -5);
		endMenu.nextPos = new Vector3(0.15f, -0.25f, -5);
		endMenu.star1Pos = new Vector3(-0.15f, 0.2f, -5);
		endMenu.star2Pos = new Vector3(0, 0.25f, -5);
		endMenu.star3Pos = new Vector3(0.15f, 0.2f, -5);
		endMenu.btnRelativeToScreen = 0.15f;
		endMenu.starRelativeToScreen = 0.15f;
		endMenu.lastLevel = level == LastLevelWithNext;

		GameObject hud = Make("HUD", 0, 0);
		GameObject pause = Make("PauseButton", 0, 0, -4, hud.transform);
		Sprite(pause, 1, 1);
		Box2D(pause, 1, 1);
		Sprite(Make("HUDStar", 0, 0, -4, hud.transform), 1, 1);
		Make("HUDScore", 0, 0, 0, hud.transform).AddComponent<GUIText>();
		HUDController hudController = hud.AddComponent<HUDController>();
		hudController.pauseBtnRelPos = new Vector3(-0.45f, 0.4f, -4);
		hudController.starRelPos = new Vector3(0.45f, 0.4f, -4);
		hudController.pauseBtnRelativeToScreen = 0.1f;
		hudController.starScoreRelativeToScreen = 0.06f;
		hud.AddComponent<GUIText>();
		hud.AddComponent<ScoreGUI>();

		GameObject side = Make("SideMenu", 0, 0);
		Sprite(Make("Black", 0, 0, -6, side.transform), 17.8f, 10).color = new Color(0, 0, 0, 0.75f);
		GameObject sideBase = Make("SideMenuBase", 0, 0, -6, side.transform);
		// Art shorter than the view: the side menu scales the panel up to the view's height.
		Sprite(sideBase, 1.2f, 4);
		foreach (var (name, y) in new[] { ("MenuButton", 0.8f), ("ReplayButton", 0f), ("PlayButton", -0.8f) })
		{
			GameObject button = Make(name, 0.2f, y, -1, sideBase.transform);
			Sprite(button, 0.4f, 0.4f);
			Box2D(button, 0.4f, 0.4f);
		}
		SideMenuController sideMenu = side.AddComponent<SideMenuController>();
		sideMenu.menuName = "Paralax";

		GameObject countDown = Make("CountDown", 0, 0, -2);
		Sprite(countDown, 2, 2);
		// The clip lasts 4.5 s: the first sound event fires at 1, 2 and 3 s, the second at 4 s,
		// and AnimEnd on the clip's last instant.
		Clip(countDown, "countdown", "idle", false, 4.5f, (1, "PlayCountDownSound0"), (2, "PlayCountDownSound0"),
			(3, "PlayCountDownSound0"), (4, "PlayCountDownSound1"), (4.5f, "AnimEnd"));
		Clip(countDown, "Idle", "idle", true, 1);
		CountDownController counter = countDown.AddComponent<CountDownController>();
		counter.sound0 = new AudioClip("beep");
		counter.sound1 = new AudioClip("go");

		GameObject tutorial = Make("Tutorial", 0, 0, -3);
		GameObject message = Make("GUIMessage", 0, 0, 0, tutorial.transform);
		message.transform.localScale = new Vector3(2, 2, 1);
		Sprite(message, 6, 3);
		Make("Frame", 0, 0, 0, message.transform);
		Make("TutorialText", 0.5f, 0.5f, 0, tutorial.transform).AddComponent<GUIText>().fontSize = 24;
		PopUpAnim popUp = tutorial.AddComponent<PopUpAnim>();
		popUp.TextObjectName = "TutorialText";
		popUp.time = 0.3f;

		foreach (string name in new[] { "Crash", "Boom" })
		{
			GameObject blast = Make(name, 0, 0, -1);
			Sprite(blast, 1, 1);
			Clip(blast, "explosion", "explosion", true, 0.5f, (0.5f, "onAnimationEnd"));
			blast.AddComponent<CrashScript>();
		}
		GameObject restart = Make("RestartButton", 0, 0);
		// An 80 by 80 pixel inset offset by -40 on both axes, so it is centred on the object's
		// position.
		restart.AddComponent<GUITexture>().pixelInset = new Rect(-40, -40, 80, 80);
		restart.AddComponent<GUIScript>();

		GameController game = Make("GameControllerObject", 0, 0).AddComponent<GameController>();
		game.levelName = level;
		game.stars = new List<GameObject>();

		// All walls are 1 thick. Bottom and top run x -20 to 20, the left wall closes x -20 to
		// -19, and the divider spans x -19 to 11. That leaves the gap from 11 to 20 as the turn,
		// with no wall at the right end, where OffTrack covers x 19 to 21.
		Wall("WallBottom", 0, -6, 40, 1);
		Wall("WallTop", 0, 6, 40, 1);
		Wall("WallLeft", -19.5f, 0, 1, 12);
		Wall("Divider", -4, 0, 30, 1);
		Trigger("OffTrack", 20, 0, 2, 12).AddComponent<CarTrackCollider>();
		Trigger("StartLine", -13, 0, 0.5f, 11).AddComponent<StartLineController>();
		// ToggleBox covers x 12 to 19 on the divider's line at y 0, inside the turn. The car
		// crosses it only when passing from the lower lane to the upper one.
		Trigger("ToggleBox", 15.5f, 0, 7, 1).AddComponent<ToggleStartLine>();
		// Stars in driving order: three on the lower lane (y -3) going right, then three on the
		// upper lane (y 3) coming back left.
		float[,] starAt = { { -8, -3 }, { -2, -3 }, { 4, -3 }, { 4, 3 }, { -2, 3 }, { -8, 3 } };
		for (int i = 0; i < starAt.GetLength(0); i++)
		{
			GameObject star = Trigger("Star" + (i + 1), starAt[i, 0], starAt[i, 1], 1, 1);
			star.tag = "powerUp";
			Sprite(star, 1, 1);
			// The pickup clip is keyed to starAlive being false, and each star starts with it set
			// to true.
			Clip(star, "pickup", "starAlive", false, 0.3f, (0.3f, "onAnimationEnd")).SetBool("starAlive", true);
			star.AddComponent<StarContoller>();
			game.stars.Add(star);
		}
		Sprite(Make("underpass", 8, 3, -1), 4, 5);
		GameObject underpass = Trigger("UnderpassCheckPoint", 8, 3, 0.5f, 5);
		underpass.tag = "underpassCheckPoints";
		CheckPointCollider checkPoint = underpass.AddComponent<CheckPointCollider>();
		checkPoint.underPassEnabled = true;
		// The four temporary walls sit above WallTop (y 6), at y 7.5 and 9, at x 6 and 10 on
		// either side of the underpass at x 8.
		checkPoint.tempCollider_a_1 = Wall("TempWallA1", 6, 7.5f, 2, 1).GetComponent<BoxCollider>();
		checkPoint.tempCollider_a_2 = Wall("TempWallA2", 10, 7.5f, 2, 1).GetComponent<BoxCollider>();
		checkPoint.tempCollider_b_1 = Wall("TempWallB1", 6, 9, 2, 1).GetComponent<BoxCollider>();
		checkPoint.tempCollider_b_2 = Wall("TempWallB2", 10, 9, 2, 1).GetComponent<BoxCollider>();
		Trigger("CheckPointTrigger", 0, 0, 0.5f, 5, Make("CheckPoint", 0, -3).transform).AddComponent<CheckPointController>();

		// The car is made last, and only then handed to the camera follower created above.
		follow.objectToFollow = makeCar().transform;
	}
}
