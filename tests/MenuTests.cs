/*
 * Drives the menu scene and the title scene through the host's commands. It checks the log, the
 * state shown for objects and the save data written back. Each test builds its data with NewData,
 * Passed or Saved, then plays taps, swipes and waits and reads the returned output. Where saving
 * matters, it loads the same data again to see what was stored.
 */
using Xunit;
using static Host;

public class MenuTests
{
	/// <summary>
	/// The waits and the right-to-left swipe that bring the menu to its level page. It is passed as
	/// three separate elements because a params list cannot take an array followed by more strings.
	/// </summary>
	static readonly string[] ToLevelPage = { "wait 0.2", "swipe 1000 360 300 360 0.3", "wait 1" };

	[Fact]
	public void OpeningTheMenuCountsTheStartMakesTheAdsOffersSignInAndFadesTheMusicIn()
	{
		string data = Passed();
		string output = Play("Paralax", data, "wait 1.5", "show AudioController", "show AdController", "show MusicButton",
			"show Main Camera", "tap PlayButton", "wait 1", "tap PauseButton", "wait 0.3", "tap MenuButton", "wait 0.2");

		Assert.Equal(1, Count(output, "is authenticated"));
		Assert.Contains("Sound: music (AudioController)", output);
		Assert.Equal("0.8", Shown(output, "AudioController", "volume"));
		Assert.Equal("banner-unit", Shown(output, "AdController", "bannerAdUnitId"));
		Assert.Equal("(-7.6, -3.8, -1.0)", Shown(output, "MusicButton", "position"));
		Assert.Equal("5", Shown(output, "Main Camera", "orthographicSize"));
		// The menu loads twice here, at the start and after MenuButton, so the banner failure is
		// checked only from the last load onward. Sign-in is still counted once over both loads.
		string back = output.Substring(output.LastIndexOf("Loading scene Paralax"));
		Assert.Contains("Banner failed to load: No ad network here", back);
		PlayerData saved = Load(data).GetData();
		Assert.Equal(2, saved.gameStartCount);
		Assert.False(saved.showLogin);
	}

	[Fact]
	public void MusicAndSoundButtonsFlipAndSaveTheirOptionAndClickOnlyWithSound()
	{
		string data = NewData();
		string output = Play("Paralax", data, "wait 0.2", "tap MusicButton", "wait 1.2", "tap SoundButton", "tap MusicButton", "wait 0.2");

		Assert.Contains("Stop Music", output);
		// Music is flipped twice and sound once. The first MusicButton tap clicks while sound is
		// still on and the later taps make no click, so the saved options end as music on and
		// sound off.
		Assert.Equal(1, Count(output, "Sound: click"));
		Assert.Contains("Sound: click (MusicButton)", output);
		Assert.Equal(2, Count(output, "Sound: music"));
		PlayerData saved = Load(data).GetData();
		Assert.True(saved.playMusic);
		Assert.False(saved.playSound);
	}

	[Fact]
	public void PlayButtonClicksShrinksFadesTheMusicAndLoadsTheFirstLevel()
	{
		string output = Play("Paralax", NewData(), "wait 1.2", "tap PlayButton", "wait 0.2", "show PlayButton", "show AudioController", "wait 0.4");

		Assert.Contains("Sound: click (PlayButton)", output);
		Assert.True(X(Shown(output, "PlayButton", "localScale")) < 1);
		Assert.True(float.Parse(Shown(output, "AudioController", "volume"), System.Globalization.CultureInfo.InvariantCulture) < 0.8f);
		Assert.Contains("Loading scene Level1", output);
	}

	[Fact]
	public void SwipingMovesDampsAndSnapsTheCameraScrollsTheBackgroundAndCloudsDrift()
	{
		string output = Play("Paralax", NewData(), "wait 0.2", "show Cloud", "swipe 300 360 1000 360 0.3", "show Main Camera",
			"wait 1", "show Main Camera", "swipe 1000 360 300 360 0.3", "wait 1", "show Main Camera", "show Background", "show Cloud",
			"wait 10", "show Cloud");
		// "> wait 1" also matches "> wait 10". The output therefore falls into four parts: the
		// first swipe, the snap back, the swipe to the next page, and the cloud after ten seconds.
		string[] parts = output.Split("> wait 1");

		float dragged = X(Shown(parts[0], "Main Camera", "position"));
		// A 700-pixel drag to the right must leave the camera between -8.72 (-700/72 + 1) and -1
		// on x.
		Assert.InRange(dragged, -700 / 72f + 1, -1);
		Assert.Equal(0, X(Shown(parts[1], "Main Camera", "position")), 1);
		Assert.Equal("(18.0, 0.0, -10.0)", Shown(parts[2], "Main Camera", "position"));
		// The camera's x of 18 goes with a background offset of 1.8, a tenth of it.
		Assert.Equal("offset (1.8, 0.0)", Shown(parts[2], "Background", "material"));
		Assert.True(X(Shown(parts[2], "Cloud", "position")) > X(Shown(parts[0], "Cloud", "position")));
		Assert.True(X(Shown(output, "Cloud", "position")) < X(Shown(parts[2], "Cloud", "position")), "started over");
	}

	[Fact]
	public void LevelButtonsShowTheSavedLevelsAndOnlyUnlockedOnesLoad()
	{
		string output = Play("Paralax", Saved(d => d.levels[0].stars = 2), ToLevelPage[0], ToLevelPage[1], ToLevelPage[2],
			"show LevelButton1", "show LevelButton2", "show StarScore2", "show StarScore3", "show Lock",
			"tap LevelButton2", "wait 0.1", "tap LevelButton1", "wait 0.1");
		// Starts at the first tap so the setup output is left out, then splits at the LevelButton1
		// tap. Part 0 holds the locked button's tap, and part 1 the unlocked one's.
		string[] parts = output.Substring(output.IndexOf("> tap")).Split("> tap LevelButton1");

		Assert.Equal("True", Shown(output, "LevelButton1", "isEnabled"));
		Assert.Equal("False", Shown(output, "LevelButton2", "isEnabled"));
		Assert.Equal("RGBA(0.471, 0.471, 0.471, 1.000)", Shown(output, "LevelButton2", "color"));
		// Level 1 is saved with 2 stars, so the second star is alive and the third is not.
		Assert.Equal("[[alive, True]]", Shown(output, "StarScore2", "parameters"));
		Assert.Equal("[[alive, False]]", Shown(output, "StarScore3", "parameters"));
		Assert.Equal("False", Shown(output, "Lock", "enabled"));
		Assert.Contains("SelectLevel pressed", parts[0]);
		Assert.DoesNotContain("Loading scene", parts[0]);
		Assert.Contains("Loading scene Level1", parts[1]);
	}

	[Fact]
	public void RateLinkAndLeaderboardButtonsOpenTheStoreTheUrlAndTheLeaderboard()
	{
		string output = Play("Paralax", Passed(), "wait 0.2", "tap RateBtn", "tap LinkBtn", "tap PlayButton", "wait 0.5",
			"wait 7.4", "hold 640 360 0.86", "wait 4", "tap MenuButton", "wait 0.2", "tap Leaderboard");

		Assert.Contains("OpenURL: market://details?id=", output);
		Assert.Contains("OpenURL: https://example.org/", output);
		Assert.Matches(@"Leaderboard YOUR_LEADERBOARD_ID: LocalPlayer \d+", output);
	}

	[Fact]
	public void TheRateMessagePopsUpWhenAskedAndCloses()
	{
		string data = NewData();
		// A first run on the same data file, so the run below starts as a later launch.
		Play("Paralax", data, "wait 0.1");
		string output = Play("Paralax", data, "wait 0.1", "swipe 640 200 500 200 0.1", "tap PlayButton", "show GUI Text",
			"wait 0.3", "show GUIMessage", "tap CloseButton", "show GUIMessage");
		string[] parts = output.Split("> tap CloseButton");

		Assert.Contains("StartPopUp called", parts[0]);
		Assert.Equal("True", Shown(parts[0], "GUIMessage", "active"));
		Assert.Equal("True", Shown(parts[0], "GUI Text", "active"));
		Assert.Equal(0.5f, X(Shown(parts[0], "GUI Text", "position")), 2);
		Assert.Contains("StopPopUp called", parts[1]);
		Assert.Equal("False", Shown(parts[1], "GUIMessage", "active"));
	}

	[Fact]
	public void TheTitleStartsTheFirstLevelOrJumpsToItsLevel()
	{
		Assert.Contains("Loading scene Level1", Play("Title", NewData(), "tap StartButton"));
		Assert.Contains("Loading scene Level3", Play("Title", NewData(), "wait 0.1", "tap JumpToLevel"));
	}
}
