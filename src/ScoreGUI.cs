/*
 * Shows score text through a GUIText placed near the top-left of the screen in viewport
 * coordinates. DisplayScoreBundle replaces the text with the star count, three lap times and the
 * current time.
 */
using UnityEngine;

public class ScoreGUI : MonoBehaviour {
	private int starts;
	private GUIText textToDisplay;
	private string initText = "Stars collected: 0";
	// Use this for initialization
	void Start () {
		this.transform.position = new Vector3(0.1f, 0.9f, 0);
		textToDisplay = this.gameObject.GetComponent<GUIText>();
		textToDisplay.text = initText;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DisplayCurrentTime(float time){

	}

	void DisplayScoreBundle(ScoreBundle sb){
		string message = "Stars collected: " + sb.getStars() + "\n";
		float[] laptime = sb.GetLapTimes();
		// Indexes 0 to 2 are read directly, which relies on ScoreBundle always allocating three
		// lap slots.
		string l1= "Lap: " + laptime[0] +"\n";
		string l2= "Lap: " + laptime[1] +"\n";
		string l3 = "Lap: " + laptime[2] +"\n";
		string sbc = "Current: " + sb.currentTime + "\n";

		message = message + l1 + l2 + l3 + sbc;
		textToDisplay.text = message;

	}
}
