/*
 * Plays the two alternative car scenes through the host's scripted commands and checks the state
 * shown at set moments. Play takes the scene name, the save data and a list of waits, shows, holds
 * and taps, and returns the output as text. Each test splits that output at the wait markers. An
 * assertion on a part therefore reads what was shown after one wait and before the next.
 */
using Xunit;
using static Host;

public class CarTests
{
	[Fact]
	public void TheWheelColliderCarIsReleasedSteersPushesOffWallsAndParksOnRestart()
	{
		string output = Play("WheelCar", Passed(), "wait 0.5", "show car_fbx", "wait 0.6", "hold 640 360 0.1",
			"show car_fbx", "show WheelFrontLeft", "show WheelFrontRight", "show WheelRearLeft", "wait 1.1", "show car_fbx",
			"show WheelRearLeft", "wait 1.1", "show car_fbx", "show WheelFrontLeft", "show WheelFrontRight",
			"tap PauseButton", "wait 0.3", "tap ReplayButton", "show car_fbx", "show WheelRearLeft", "wait 1.1", "show WheelRearLeft",
			"tap RestartButton", "wait 1.1", "show car_fbx");
		// Seven waits give parts 1 to 7. Part 5 holds the state just after the replay tap, and
		// part 7 the state after the restart tap.
		string[] parts = output.Split("> wait");

		Assert.Equal("True", Shown(parts[1], "car_fbx", "isKinematic"));
		Assert.Equal("(-16.0, -3.0, 0.0)", Shown(parts[1], "car_fbx", "position"));
		Assert.Equal("False", Shown(parts[2], "car_fbx", "isKinematic"));
		Assert.Equal("10", Shown(parts[2], "WheelFrontLeft", "steerAngle"));
		Assert.Equal("0", Shown(parts[2], "WheelFrontRight", "motorTorque"));
		Assert.Equal("40", Shown(parts[2], "WheelRearLeft", "motorTorque"));
		Assert.Equal("(0.0, 8.0, 0.0)", Shown(parts[3], "car_fbx", "velocity"));
		Assert.Equal("40", Shown(parts[3], "WheelRearLeft", "motorTorque"));
		Assert.Contains("Collision stay steer: 10", parts[4]);
		Assert.Contains("Collision exit", parts[4]);
		Assert.Equal("(0.0, -2.0, 0.0)", Shown(parts[4], "car_fbx", "velocity"));
		Assert.Equal("0", Shown(parts[4], "WheelFrontLeft", "steerAngle"));
		Assert.Equal("(0.0, -0.1, 0.0, 1.0)", Shown(parts[4], "WheelFrontRight", "rotation"));
		Assert.Equal("(0.0, 0.1, 0.0, 1.0)", Shown(parts[4], "WheelFrontLeft", "rotation"));
		// After pause and replay, the car is back at (-16, -3) and kinematic, and the rear wheel's
		// brake reads Infinity. Part 6 then shows the brake released.
		Assert.Equal("(-16.0, -3.0, 0.0)", Shown(parts[5], "car_fbx", "position"));
		Assert.Equal("True", Shown(parts[5], "car_fbx", "isKinematic"));
		Assert.Equal("Infinity", Shown(parts[5], "WheelRearLeft", "brakeTorque"));
		Assert.Equal("0", Shown(parts[6], "WheelRearLeft", "brakeTorque"));
		Assert.Equal("40", Shown(parts[6], "WheelRearLeft", "motorTorque"));
		Assert.Equal("False", Shown(parts[7], "car_fbx", "freeze"));
	}

	[Fact]
	public void TheBouncyCarIsPushedKickedBrakedByBordersAndPutBackOnRestart()
	{
		string output = Play("BouncyCar", Passed(), "wait 1.2", "show car_fbx", "hold 640 360 0.04", "show car_fbx",
			"wait 0.3", "show car_fbx", "wait 1.6", "tap RestartButton", "show car_fbx");
		// Three waits: part 1 covers the run before and during the hold, part 2 the braking, and
		// part 3 the restart.
		string[] parts = output.Split("> wait");

		Assert.True(X(Shown(parts[1], "car_fbx", "velocity")) > 10);
		Assert.Equal(0, Y(Shown(parts[1], "car_fbx", "velocity")), 1);
		// Only the show after the hold is read here. InvariantCulture parses the decimal point the
		// same way on any machine locale.
		Assert.True(float.Parse(Shown(parts[1].Split("> hold")[1], "car_fbx", "angularVelocity"), System.Globalization.CultureInfo.InvariantCulture) < 0);
		Assert.Equal("0", Shown(parts[2], "car_fbx", "angularVelocity"));
		Assert.True(X(Shown(parts[2], "car_fbx", "velocity")) < 3, "braked by the trigger border");
		Assert.Contains("Collision detected by: BorderSolid", parts[3]);
		Assert.Equal("(-16.0, -3.0, 0.0)", Shown(parts[3], "car_fbx", "position"));
		Assert.Equal("(0.0, 0.0)", Shown(parts[3], "car_fbx", "velocity"));
	}
}
