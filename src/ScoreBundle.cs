/*
 * Holds a star count and the three most recent lap times, newest first, plus a settable current
 * time.
 */
using UnityEngine;

public class ScoreBundle {

	public int stars;
	public int starCount;
	public float[] lapTimes;
	public float currentTime {
		get; set;
	}
	public ScoreBundle(int starCount){
		this.stars = starCount;
		lapTimes = new float[3];
		currentTime = 0.0f;
	}

	/// <summary>
	/// Shifts every lap time one slot toward the end, so the time at index 2 is dropped.
	/// </summary>
	public void SetLapTime(float time){
		lapTimes[2] = lapTimes[1];
		lapTimes[1] = lapTimes[0];
		lapTimes[0] = time;
	}

	public void SetStar(int starCount){
		stars = starCount;
	}

	public float[] GetLapTimes(){
		return lapTimes;
	}
	public int getStars(){
		return stars;
	}
}
