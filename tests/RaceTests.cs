using System.Globalization;
using Xunit;
using static Host;

public class RaceTests
{
	/// <summary>From a level's start with the tutorial passed: the car drives the lower lane, a held
	/// touch turns it round, and it crosses StartLine again on the upper lane.</summary>
	static readonly string[] Lap = { "wait 7.4", "hold 640 360 0.86", "wait 4" };

	static string[] Then(string[] first, params string[] next)
	{
		string[] all = new string[first.Length + next.Length];
		first.CopyTo(all, 0);
		next.CopyTo(all, first.Length);
		return all;
	}

	static float F(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }

	[Fact]
	public void FirstRunShowsTheTutorialThenStartsTheCountdown()
	{
		string data = NewData();
		string output = Play("Level1", data, "wait 0.5", "show CountDown", "show GUIMessage",
			"tap 640 360", "wait 0.7", "show TutorialText", "tap 640 360", "show Tutorial", "show CountDown",
			"wait 5", "wait 2.4", "hold 640 360 0.86", "wait 4");

		Assert.Contains("StartPopUp called", output);
		Assert.Contains("text=Collect all the stars!", output);
		Assert.Equal("False", Shown(output, "Tutorial", "active"));
		Assert.Equal("True", Shown(output, "CountDown", "active"));
		Assert.Contains("Sound: go (CountDown)", output);
		Assert.True(Load(data).GetData().tutorialPassed);
	}

	[Fact]
	public void CountdownReleasesTheCarAndTheRaceAsksTheKeptAdControllerForAds()
	{
		string output = Play("Paralax", Passed(), "wait 0.2", "tap PlayButton", "wait 0.6", "show car_fbx", "wait 4.5", "show car_fbx");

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
		string[] shows = output.Split(new[] { "> hold", "> wait 1" }, System.StringSplitOptions.None);

		Assert.Equal("1", Shown(shows[0], "car_fbx", "gear"));
		Assert.Equal(10.5f, F(Shown(shows[0], "car_fbx", "speed")));
		Assert.Equal(1.05f, F(Shown(shows[0], "car_fbx", "AudioSource.pitch")), 3);
		Assert.Equal("(0.0, 1.0, 0.0)", Shown(shows[0], "CenterOfMass", "up"));
		string turned = Shown(shows[1], "CenterOfMass", "up");
		Assert.True(X(turned) < -0.2f, "the car turned left: " + turned);
		Assert.NotEqual(turned, Shown(shows[1], "front_rim_01", "up"));
		Assert.Equal(Shown(shows[1], "front_rim_01", "up"), Shown(shows[1], "polySurface4", "up"));
		Assert.Equal(Shown(shows[2], "CenterOfMass", "up"), Shown(shows[2], "front_rim_01", "up"));
	}
}
