// The scenes of the game, built in code by the host in place of the engine's scene files: the objects
// that the scripts look up, under the names they use, with blank sprites of a size for the art.
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// The name TitleScreen is registered under; Engine.Load finds no builder for any other
	/// spelling and only logs an error.
	/// </summary>
	public const string Title = "Title";

	/// <summary>
	/// Must run before the first Application.LoadLevel, as Main does, because Engine.Load looks
	/// each builder up by name. Registering a name twice keeps the later builder.
	/// </summary>
	public static void Register()
	{
		Engine.Register("Paralax", Menu);
		Engine.Register(Title, TitleScreen);
		RegisterRaces();
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are local to the parent; with no parent
	/// they are world coordinates.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z = 0, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static SpriteRenderer Sprite(GameObject go, float width, float height)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite(width, height);
		return renderer;
	}

	static BoxCollider2D Box2D(GameObject go, float width, float height, bool trigger = false)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>An audio source that plays its clip only when the game says so.</summary>
	static void Source(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		source.playOnAwake = false;
	}

	/// <summary>A sprite with a 2D box of the same size.</summary>
	static GameObject Button(string name, float x, float y, float z = -1, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = Make(name, x, y, z, parent);
		go.tag = tag;
		Sprite(go, 1.5f, 1.5f);
		Box2D(go, 1.5f, 1.5f);
		return go;
	}

	/// <summary>
	/// Camera.main looks for this tag, and Program.Point needs Camera.main to turn a named world
	/// object into a pixel, so every scene tapped by object name needs one camera made here.
	/// </summary>
	static GameObject MainCamera(string name, float x, float y)
	{
		GameObject go = Make(name, x, y, -10);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	/// <summary>The menu: the main page around Point1 and the level page around Point2, side by side.</summary>
	static void Menu()
	{
		Make("GameManager", 0, 0).AddComponent<SocialController>();
		GameObject audio = Make("AudioController", 0, 0);
		Source(audio, "music");
		AudioController fader = audio.AddComponent<AudioController>();
		fader.fadeTime = 1;
		fader.maxVolume = 0.8f;
		Make("Point1", 0, 0);
		Make("Point2", 18, 0);
		Sprite(Make("MenuBackground", 0, 0, 10), 17.8f, 10);

		GameObject cam = MainCamera("Main Camera", 0, 0);
		PositionMenuObjects layout = cam.AddComponent<PositionMenuObjects>();
		// Must equal the background sprite's name above, since the two strings are the only link
		// between them.
		layout.backgroundName = "MenuBackground";
		layout.musicBtnRelativePos = new Vector3(-0.85f, -0.75f, -1);
		layout.soundBtnRelativePos = new Vector3(-0.65f, -0.75f, -1);
		layout.playBtnRelativePos = new Vector3(0, -0.3f, -1);
		layout.titleRelativePos = new Vector3(0, 0.5f, -1);
		layout.fbRelativePos = new Vector3(0.65f, -0.75f, -1);
		layout.leaderboardRelativePos = new Vector3(0.85f, -0.75f, -1);
		CameraSwipe swipe = cam.AddComponent<CameraSwipe>();
		swipe.smooth = 1 / 72f;
		swipe.stopSmooth = 50;

		// The prefab stays outside the scene, so it is never woken and gets no messages. A copy
		// made by Engine.Clone copies each component member by member, so it keeps the two unit
		// ids set below, and it is woken at once when it has no parent.
		GameObject ads = Engine.Prefab("AdController");
		AdController adController = ads.AddComponent<AdController>();
		adController.bannerAdUnitId = "banner-unit";
		adController.interstitialAdUnitId = "interstitial-unit";
		Make("MenuController", 0, 0).AddComponent<MenuController>().AdPrefab = ads;

		GameObject background = Make("Background", 0, 0, 20);
		background.AddComponent<Renderer>();
		background.AddComponent<BackgroundScrolling>().smooth = 0.1f;
		Make("CloudStartPoint", -12, 3.5f);
		Make("CloudEndPoint", 30, 3.5f);
		Sprite(Make("Cloud", -6, 3.5f, 5), 3, 1.5f);
		GameObject.Find("Cloud").AddComponent<CloudMovement>().animtime = 10;

		foreach (string name in new[] { "MusicButton", "SoundButton" })
		{
			GameObject toggle = Button(name, 0, 0, -1, null, "toggleButton");
			toggle.AddComponent<Animator>();
			toggle.AddComponent<ToggleButton>();
		}
		ScaleOnClick play = Button("PlayButton", 0, 0, -1, null, "scaleButton").AddComponent<ScaleOnClick>();
		play.levelName = "Level1";
		play.time = 0.5f;
		play.clickSound = new AudioClip("click");
		GameObject title = Make("U-turn", 0, 0, -1);
		Sprite(title, 8, 2);
		Sprite(Make("RoundStain", 0, 0, 1, title.transform), 3, 3);
		Button("RateBtn", 0, 0).AddComponent<OpenUrl>().mode = OpenUrl.Mode.RateApp;
		Button("Leaderboard", 0, 0).AddComponent<OpenUrl>().mode = OpenUrl.Mode.LeaderBoard;
		OpenUrl link = Button("LinkBtn", 7.5f, 3.5f).AddComponent<OpenUrl>();
		link.mode = OpenUrl.Mode.Url;
		link.url = "https://example.org/";

		GameObject message = Make("GUIMessage", 0, 0, -3);
		message.transform.localScale = new Vector3(2, 2, 1);
		Sprite(message, 5, 3);
		Sprite(Make("Frame", 0, 0, 0, message.transform), 4, 2);
		// The parent is at z -3 and scaled by 2, so local (2, 1.2, 0) puts the button at world (4,
		// 2.4, -3). Its 1.5 box, scaled by 0.3 and then by 2, spans 0.9 units.
		Button("CloseButton", 2, 1.2f, 0, message.transform).transform.localScale = new Vector3(0.3f, 0.3f, 1);
		// A GUIText's position is a viewport point, so (0.5, 0.5) is the screen's centre;
		// Program.Point turns it into pixel (640, 360) on the 1280 by 720 screen.
		Make("GUI Text", 0.5f, 0.5f).AddComponent<GUIText>().fontSize = 30;
		PopUpAnim popUp = Make("RateMsg", 0, 0).AddComponent<PopUpAnim>();
		popUp.TextObjectName = "GUI Text";
		popUp.time = 0.3f;

		for (int i = 1; i <= 7; i++)
		{
			// Four buttons sit on the top row and three below, centred on Point2's x of 18. For i
			// = 1..4, x is 15, 17, 19, 21 at y 1.5; for i = 5..7, 2i - 12 gives -2, 0, 2, so x is
			// 16, 18, 20 at y -1.5.
			GameObject button = Button("LevelButton" + i, 18 + (i <= 4 ? 2 * i - 5 : 2 * i - 12), i <= 4 ? 1.5f : -1.5f, -1, null, "levelButton");
			Sprite(Make("Lock", 0, 0, -0.1f, button.transform), 0.8f, 0.8f);
			GameObject[] stars = new GameObject[3];
			for (int s = 0; s < 3; s++)
			{
				stars[s] = Make("StarScore" + (s + 1), 0.5f * s - 0.5f, -0.6f, -0.1f, button.transform);
				Sprite(stars[s], 0.4f, 0.4f);
				stars[s].AddComponent<Animator>();
			}
			LevelLoader loader = button.AddComponent<LevelLoader>();
			loader.levelName = "Level" + i;
			loader.firstStar = stars[0];
			loader.secondStar = stars[1];
			loader.thirdStar = stars[2];
		}
	}

	/// <summary>The title: a tap on the start button begins Level1; the JumpToLevel button jumps ahead.</summary>
	static void TitleScreen()
	{
		// Without this camera, a tap on StartButton by name could not become a pixel, since
		// Program.Point goes through Camera.main.
		MainCamera("Main Camera", 0, 0);
		Make("StartGame", 0, 0).AddComponent<StartGame>();
		Button("StartButton", 0, 0);
		GameObject jump = Make("JumpToLevel", 0, 0);
		// The GUITexture makes Program.Point treat this object as a GUI element, so its position
		// (0, 0) counts as a viewport point. A tap by name then lands on pixel (0, 0), the
		// bottom-left corner.
		jump.AddComponent<GUITexture>().pixelInset = new Rect(-64, -32, 128, 64);
		jump.AddComponent<JumpToLevel>().levelName = "Level3";
	}
}
