/*
 * Each test scripts one run through Host.Play. Play starts the scene in its own process with a
 * data folder and feeds it commands such as wait, hold, tap and show. The test then checks three
 * things: the printed log, values that Shown reads from an object's last show, and the save read
 * back with Load. Shown always takes the last show, so many tests split the output on an echoed
 * command such as "> tap RestartButton" to read state before or after that step. Passed and Load
 * both set the static Application.persistentDataPath, which is why the assembly runs tests one at
 * a time.
 */
using System.Globalization;
using Xunit;
using static Host;

public class RaceTests
{
	/// <summary>From a level's start with the tutorial passed: the car drives the lower lane, a held
	/// touch turns it round, and it crosses StartLine again on the upper lane.</summary>
	static readonly string[] Lap = { "wait 7.4", "hold 640 360 0.86", "wait 4" };

	/// <summary>
	/// Returns a new array with first's items followed by next's. For example, a 3-step menu prefix
	/// plus Lap's 3 steps plus 4 shows gives 10 commands, so nested calls build prefix, lap and
	/// checks in that order.
	/// </summary>
	static string[] Then(string[] first, params string[] next)
	{
		string[] all = new string[first.Length + next.Length];
		first.CopyTo(all, 0);
		next.CopyTo(all, first.Length);
		return all;
	}

	/// <summary>
	/// Shown returns text, so numbers are parsed with the invariant culture, which reads "10.5" the
	/// same on any machine.
	/// </summary>
	static float F(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }

	[Fact]
	public void FirstRunShowsTheTutorialThenStartsTheCountdown()
	{
		string data = NewData();
		// The two taps walk through the tutorial pop-up. The later waits add up to Lap's 7.4
		// seconds before the same hold and wait 4, so the run goes as far as a lap.
		string output = Play("Level1", data, "wait 0.5", "show CountDown", "show GUIMessage",
			"tap 640 360", "wait 0.7", "show TutorialText", "tap 640 360", "wait 0.1", "show Tutorial", "show CountDown",
			"wait 5", "wait 2.4", "hold 640 360 0.86", "wait 4");

		Assert.Contains("StartPopUp called", output);
		Assert.Contains("text=Collect all the stars!", output);
		// Shown reads the last show of each object, which here comes after the second tap.
		Assert.Equal("False", Shown(output, "Tutorial", "active"));
		Assert.Equal("True", Shown(output, "CountDown", "active"));
		Assert.Contains("Sound: go (CountDown)", output);
		// Load reads the folder's save in this process, after the game process has exited.
		Assert.True(Load(data).GetData().tutorialPassed);
	}

	[Fact]
	public void CountdownReleasesTheCarAndTheRaceAsksTheKeptAdControllerForAds()
	{
		// car_fbx is shown twice, and Shown reads the second, taken 4.5 seconds after the first.
		string output = Play("Paralax", Passed(), "wait 0.2", "tap PlayButton", "wait 0.6", "show car_fbx", "wait 4.5", "show car_fbx");

		// Exactly three beeps must appear, alongside the single go.
		Assert.Equal(3, Count(output, "Sound: beep (CountDown)"));
		Assert.Contains("Sound: go (CountDown)", output);
		Assert.Contains("SetPause false called by: GameController (StartRace)", output);
		Assert.Contains("Interstitial failed to load: No ad network here", output);
		Assert.Contains("Banner failed to load: No ad network here", output);
		Assert.True(F(Shown(output, "car_fbx", "speed")) > 0);
	}

	[Fact]
	public void DrivingSpeedsUpShiftsAndTurnsLeftWhileHeld()
	{
		string output = Play("Level1", Passed(), "wait 5.5", "show car_fbx", "show CenterOfMass",
			"hold 640 360 0.2", "show car_fbx", "show front_rim_01", "show polySurface4", "show CenterOfMass",
			"wait 1", "show front_rim_01", "show CenterOfMass");
		// Splitting on the echoed hold and wait 1 commands gives three parts: before the touch,
		// during the 0.2 second hold, and a second after it.
		string[] shows = output.Split(new[] { "> hold", "> wait 1" }, System.StringSplitOptions.None);

		Assert.Equal("1", Shown(shows[0], "car_fbx", "gear"));
		Assert.Equal(10.5f, F(Shown(shows[0], "car_fbx", "speed")));
		// The last argument compares to 3 decimal places.
		Assert.Equal(1.05f, F(Shown(shows[0], "car_fbx", "AudioSource.pitch")), 3);
		Assert.Equal("(0.0, 1.0, 0.0)", Shown(shows[0], "CenterOfMass", "up"));
		string turned = Shown(shows[1], "CenterOfMass", "up");
		// An up vector leaning to negative X means the body has rotated to the left.
		Assert.True(X(turned) < -0.2f, "the car turned left: " + turned);
		// While held, the front wheel differs from the body and both wheel parts share one
		// rotation. A second later the wheel lines up with the body again.
		Assert.NotEqual(turned, Shown(shows[1], "front_rim_01", "up"));
		Assert.Equal(Shown(shows[1], "front_rim_01", "up"), Shown(shows[1], "polySurface4", "up"));
		Assert.Equal(Shown(shows[2], "CenterOfMass", "up"), Shown(shows[2], "front_rim_01", "up"));
	}

	[Fact]
	public void DrivingThroughAStarCollectsItOnce()
	{
		string output = Play("Level1", Passed(), "wait 5.5", "show Star1", "show HUDScore", "wait 0.35", "show Star1");

		// Star1 is shown before and after the pass, and a single "Star hit" in the whole output
		// means the star fired only once.
		Assert.Equal(1, Count(output, "Star hit"));
		Assert.Contains("Sound: star", output);
		Assert.Equal("1/6", Shown(output, "HUDScore", "text"));
		Assert.Equal("pickup", Shown(output, "Star1", "state"));
		Assert.Equal("False", Shown(output, "Star1", "SpriteRenderer.enabled"));
	}

	[Fact]
	public void HittingAWallCrashesCostsAStarAndTurnsAwayFromIt()
	{
		// A 0.25 second hold right after the start steers the car toward the divider above.
		string output = Play("Level1", Passed(), "wait 5.5", "hold 640 360 0.25", "wait 0.2",
			"show car_fbx", "show Crash", "show Boom", "show Star2");

		Assert.Contains("Sound: crash", output);
		Assert.Equal("explosion", Shown(output, "Crash", "state"));
		Assert.Equal("True", Shown(output, "Boom", "SpriteRenderer.enabled"));
		// Crash's Y is only compared to 0 decimal places, so this is a coarse check of where the
		// explosion sits.
		Assert.Equal(-0.5f, Y(Shown(output, "Crash", "position")), 0);
		Assert.Equal("False", Shown(output, "Star2", "StarContoller.enabled"));
		Assert.True(F(Shown(output, "car_fbx", "offWallSteer")) < 0, "turns right, away from the divider above");
		Assert.True(Y(Shown(output, "car_fbx", "position")) < -1f);
	}

	[Fact]
	public void FinishingTheLapScoresSavesUnlocksAndReportsTheTotal()
	{
		// Giving another level a best score of 500 makes the expected reported total this level's
		// best score plus 500, which the last assert checks.
		string data = Passed(d => d.levels[2].bestScore = 500);
		// The prefix taps PlayButton in Paralax and waits, then Lap runs, then the shows.
		string output = Play("Paralax", data, Then(new[] { "wait 0.2", "tap PlayButton", "wait 0.5" }, Then(Lap,
			"show HUD", "show car_fbx", "show ScoreText", "show StarScore3")));

		Assert.Contains("Stopper started", output);
		Assert.Contains("Sound: cheers", output);
		Assert.Equal("False", Shown(output, "HUD", "active"));
		Assert.Equal("0", Shown(output, "car_fbx", "speed"));
		LevelData level = Load(data).GetLevelData("Level1");
		Assert.Equal(3, level.stars);
		// A lap takes about six seconds, so bestTime must land between 5 and 7.
		Assert.True(level.bestTime > 5 && level.bestTime < 7);
		Assert.Equal(level.bestScore.ToString(), Shown(output, "ScoreText", "text"));
		Assert.Equal("[[alive, True]]", Shown(output, "StarScore3", "parameters"));
		Assert.True(Load(data).GetLevelData("Level2").unlocked);
		// Exactly one report means the total is sent once for this finish.
		Assert.Equal(1, Count(output, "Reported score (" + (level.bestScore + 500) + ") successfully"));
	}

	[Fact]
	public void EndMenuGoesToTheMenuOrTheNextLevelAndTheLastLevelsToTheMenuWithTheRateMessage()
	{
		// Each of the three runs gets its own fresh folder from Passed.
		string toMenu = Play("Level1", Passed(), Then(Lap, "tap MenuButton", "wait 0.1"));
		Assert.Contains("Loading scene Paralax", toMenu);

		string next = Play("Paralax", Passed(), Then(new[] { "wait 0.2", "tap PlayButton", "wait 0.5" }, Then(Lap, "tap NextButton", "wait 0.1")));
		Assert.Contains("AdController not null, ShowInterstitial called...", next);
		Assert.Contains("Loading scene Level2", next);

		string last = Play("Level6", Passed(d => d.levels[6].unlocked = true), Then(Lap, "tap NextButton", "wait 0.2"));
		Assert.DoesNotContain("Exception", last);
		Assert.Contains("Loading scene Paralax", last);
		// Only output after the scene load is searched, so the pop-up must come from the loaded
		// menu.
		Assert.Contains("StartPopUp called", last.Substring(last.IndexOf("Loading scene Paralax")));
	}

	[Fact]
	public void TheLastLevelHasNoNextAndItsButtonIsGreyedAndDoesNothing()
	{
		string output = Play("Level7", Passed(), Then(Lap, "show NextButton", "tap NextButton", "wait 0.1"));

		Assert.DoesNotContain("Exception", output);
		Assert.Contains("EndMenu: PoppingUpEndMenu ended", output);
		// The grey tint is the greyed-out state of the button.
		Assert.Equal("RGBA(0.471, 0.471, 0.471, 1.000)", Shown(output, "NextButton", "color"));
		// Only output from the tap onward is searched, so no scene may load because of it.
		Assert.DoesNotContain("Loading scene", output.Substring(output.IndexOf("> tap NextButton")));
	}

	[Fact]
	public void ABetterTimeReplacesTheBestTimeAndAWorseOneDoesNot()
	{
		// A stored 100 seconds is beaten by the roughly six-second lap, while a stored 1 second is
		// kept.
		string slow = Passed(d => d.levels[0].bestTime = 100);
		Play("Level1", slow, Lap);
		Assert.True(Load(slow).GetLevelData("Level1").bestTime < 7);

		string fast = Passed(d => d.levels[0].bestTime = 1);
		Play("Level1", fast, Lap);
		Assert.Equal(1, Load(fast).GetLevelData("Level1").bestTime);
	}

	[Fact]
	public void PauseHoldsTheRaceUnderTheSideMenuWhosButtonsContinueRestartOrLeave()
	{
		string output = Play("Level1", Passed(), "wait 5.5", "tap PauseButton", "wait 0.5", "show car_fbx", "show Black",
			"show SideMenuBase", "show Camera", "wait 0.5", "show car_fbx", "tap PlayButton", "wait 0.5", "show SideMenuBase",
			"tap PauseButton", "wait 0.3", "tap ReplayButton", "tap PauseButton", "wait 0.3", "tap MenuButton", "wait 0.1");
		// parts[0] covers the pause; parts[1] covers continue, replay and leaving for the menu.
		string[] parts = output.Split("> tap PlayButton");

		Assert.Contains("Stopper paused", parts[0]);
		Assert.Contains("Show Menu called", parts[0]);
		// parts[0] holds two wait 0.5 steps. The text between them gives the car's position after
		// the first, and the last show gives it after the second, so equal values mean the car
		// stayed still while paused.
		Assert.Equal(Shown(parts[0].Split("> wait 0.5")[1], "car_fbx", "position"), Shown(parts[0], "car_fbx", "position"));
		// The fourth RGBA component is the alpha, for example "0.750)" trimmed to 0.75.
		Assert.Equal(0.75f, F(Shown(parts[0], "Black", "color").Split(", ")[3].TrimEnd(')')), 2);
		float slidIn = X(Shown(parts[0], "SideMenuBase", "position"));
		// With the camera at X 0, the menu settles at 0 - 8.9 - 1.5 + 2.25 = -8.15. Continuing
		// then moves it 2.25 left, to -10.4.
		Assert.Equal(X(Shown(parts[0], "Camera", "position")) - 8.9f - 1.5f + 2.25f, slidIn, 0);
		Assert.Contains("SetPause false called by: GameController (ContinueGame)", parts[1]);
		Assert.Equal(slidIn - 2.25f, X(Shown(parts[1], "SideMenuBase", "position")), 0);
		Assert.Contains("Resetting scene...", parts[1]);
		Assert.Contains("Loading scene Paralax", parts[1]);
	}

	[Fact]
	public void RestartPutsEverythingBackFromTheButtonAndFromTheOffTrackTrigger()
	{
		// RestartButton is tapped 1.2 seconds into the turn. The final wait 4.5 has no tap, so a
		// reset inside it has to come from the scene itself.
		string output = Play("Level1", Passed(), Then(new[] { "wait 7.4", "hold 640 360 0.86", "wait 1.2", "tap RestartButton", "wait 0.02" },
			"show car_fbx", "show Camera", "show Star1", "show StartLine", "show HUDScore", "show HUD", "wait 4.5"));
		string[] parts = output.Split("> tap RestartButton");

		Assert.Contains("Resetting scene...", parts[1]);
		Assert.Equal("(-16.0, -3.0, 0.0)", Shown(parts[1], "car_fbx", "position"));
		// The camera starts 4.9 to the right of the car's starting X, at Z -10.
		Assert.Equal("(-11.1, -3.0, -10.0)", Shown(parts[1], "Camera", "position"));
		Assert.Equal("True", Shown(parts[1], "Star1", "StarContoller.alive"));
		Assert.Equal("True", Shown(parts[1], "Star1", "SpriteRenderer.enabled"));
		Assert.Equal("True", Shown(parts[1], "StartLine", "isStartLine"));
		Assert.Equal("0/6", Shown(parts[1], "HUDScore", "text"));
		// The HUD text prints its line breaks as a literal backslash-n.
		Assert.Contains("Current: 0\\n", Shown(parts[1], "HUD", "text"));
		string offTrack = parts[1].Substring(parts[1].IndexOf("> wait 4.5"));
		Assert.Contains("Resetting scene...", offTrack);
	}

	[Fact]
	public void TheUnderpassCheckpointFlipsTheUnderpassUntilRestartAndTheCheckpointIsRecorded()
	{
		// The restart is tapped with no wait, so the shows after it read the state straight after
		// the reset.
		string output = Play("Level1", Passed(), "wait 7.4", "hold 640 360 0.86", "wait 1", "show underpass", "show TempWallA1",
			"show TempWallB1", "tap RestartButton", "show underpass", "show TempWallA1", "show TempWallB1");
		string[] parts = output.Split("> tap RestartButton");

		Assert.Contains("Setting checkpoint", parts[0]);
		// A single message means the checkpoint fired once during the turn.
		Assert.Equal(1, Count(parts[0], "Underpass Checkpoint reached"));
		Assert.Equal("False", Shown(parts[0], "underpass", "enabled"));
		Assert.Equal("False", Shown(parts[0], "TempWallA1", "enabled"));
		Assert.Equal("True", Shown(parts[0], "TempWallB1", "enabled"));
		// After the restart, all three enabled flags flip back.
		Assert.Equal("True", Shown(parts[1], "underpass", "enabled"));
		Assert.Equal("True", Shown(parts[1], "TempWallA1", "enabled"));
		Assert.Equal("False", Shown(parts[1], "TempWallB1", "enabled"));
	}

	[Fact]
	public void TheCameraFollowsTheCarInsideTheBackgroundAndHoldsWhilePaused()
	{
		string output = Play("Level1", Passed(), "wait 0.1", "show Camera", "wait 6", "show Camera", "show car_fbx",
			"tap PauseButton", "show Camera", "wait 1", "show Camera");
		// parts[0] is before the six-second wait; parts[1] holds everything from it on.
		string[] parts = output.Split("> wait 6");

		Assert.Equal("(-11.1, -3.0, -10.0)", Shown(parts[0], "Camera", "position"));
		string following = Shown(parts[1].Split("> tap PauseButton")[0], "Camera", "position");
		// The camera sits at most 1.5 units left of the car on X.
		Assert.InRange(X(following) - X(Shown(parts[1], "car_fbx", "position")), -1.5f, 0);
		// The camera shown right after pausing matches the one shown after a further second, so it
		// held still while paused.
		Assert.Equal(Shown(parts[1].Split("> wait 1")[0], "Camera", "position"), Shown(parts[1], "Camera", "position"));
	}

	[Fact]
	public void TheHudIsLaidOutFromTheCameraAndTheScoreTextShowsStarsLapsAndTime()
	{
		string output = Play("Level1", Passed(), "wait 6", "show Camera", "show PauseButton", "show HUDStar", "show HUDScore", "show HUD");

		string camera = Shown(output, "Camera", "position");
		// 0.45 × 17.8 = 8.01, so the pause button sits 8.01 left of the camera and 4 above it, and
		// HUDStar sits 8.01 to the right.
		Assert.Equal(X(camera) - 0.45f * 17.8f, X(Shown(output, "PauseButton", "position")), 0);
		Assert.Equal(Y(camera) + 4, Y(Shown(output, "PauseButton", "position")), 0);
		Assert.Equal(X(camera) + 0.45f * 17.8f, X(Shown(output, "HUDStar", "position")), 0);
		Assert.Equal("(0.9, 0.9, 0.0)", Shown(output, "HUDScore", "position"));
		// By now two stars are collected, all three lap lines still read 0, and the current time
		// is between 1 and 2 seconds.
		Assert.Matches(@"^Stars collected: 2\\nLap: 0\\nLap: 0\\nLap: 0\\nCurrent: 1\.\d+\\n$", Shown(output, "HUD", "GUIText.text"));
	}
}
