/*
 * Runs one race level. At Start it looks up scene objects by name, requests ads, prepares the
 * tutorial or the countdown, and creates a ScoreBundle. Each frame it advances the race timer,
 * moves the tutorial on when the screen is tapped, and sends the bundle to the HUD. Other objects
 * steer the race by sending it messages by method name, such as StarCollected, LevelFinished,
 * PauseGame, ContinueGame and ResetScene. The timer only runs between StartStopper and a pause or
 * stop, and CalculateScore reads that time together with starsCollected. Results go to the
 * GameManager singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	
	public GameObject EndMenu;
	GameObject SideMenu;
	/// <summary>
	/// Stars picked up in the current attempt; compared with stars.Count for the end rating and set
	/// back to 0 by ResetScene.
	/// </summary>
	private int starsCollected;
	/// <summary>
	/// Race seconds added by UpdateTime while isMeasuringTime is true; kept across pauses and set
	/// to zero by StopStopper and ResetScene.
	/// </summary>
	private float time;
	private bool isMeasuringTime;
	public string levelName;
	private GameObject targetStar;
	private Transform lastCheckPointPos;
	public List<GameObject> stars;
	private ScoreBundle score;
	private GameObject car;
	private GameObject cam;
	private GameObject HUD;
	private GameObject CountDown;
	private GameObject GUIMessage;
	private GameObject msg;
	private GameObject Frame;
	private GameObject Tutorial;
	/// <summary>
	/// Tutorial step: 0 is the first message, 1 the second, and 2 or more means the tutorial is
	/// finished; each released touch in Update advances it by one.
	/// </summary>
	private int tutorialState;
	private GameObject AudioController;
	private GameObject AdController;
	/// <summary>
	/// Numerator of the time factor in CalculateScore; a larger value raises every score in
	/// proportion.
	/// </summary>
	public float smoothScore = 1;

	// Use this for initialization
	void Start () {
		// Lets GameManager.getNextLevel find the entry that follows this level.
		GameManager.Manager().currentLevel = levelName;

		AdController = GameObject.Find("AdController");

		if(AdController != null){
			AdController.SendMessage("RequestInterstitial");
			AdController.SendMessage("RequestBanner");
		}


		car = GameObject.Find("car_fbx");
		cam = GameObject.Find ("Camera");
		// GameObject.Find only returns active objects, so the end menu, GUIMessage and
		// TutorialText must be active in the scene; they are deactivated right after the lookup.
		EndMenu = GameObject.Find("EndMenu");
		HUD = GameObject.Find("HUD");
		SideMenu = GameObject.Find("SideMenu");
		CountDown = GameObject.Find("CountDown");
		AudioController = GameObject.Find("AudioController");
		Tutorial = GameObject.Find("Tutorial");
		GUIMessage = GameObject.Find("GUIMessage");
		if(GUIMessage != null){
			GUIMessage.SetActive(false);
			Transform t = GUIMessage.transform.Find("Frame");
			if(t != null){
				Frame = t.gameObject;
			}
		}
		msg = GameObject.Find("TutorialText");
		if(msg != null){
			msg.SetActive(false);
		}

		EndMenu.SetActive(false);
		isMeasuringTime = false;
		time = 0;
		starsCollected = 0;
		// The HUD receives this same bundle through DisplayScoreBundle, so starCount must hold the
		// level's total before the first frame.
		score = new ScoreBundle(starsCollected);
		score.starCount = stars.Count;

		lastCheckPointPos = null;

		// On a first play the countdown is held idle and hidden until HideTutorialMessage releases
		// it, so the race cannot start while the tutorial is shown.
		if(!GameManager.Manager().GetData().tutorialPassed){
			CountDown.GetComponent<Animator>().SetBool("idle", true);
			CountDown.SetActive(false);
			ShowTutorialMessage(0);
		}

		AudioController.SendMessage("CarStartUpSound");
	}

	void  ShowTutorialMessage (int i)
	{
		Debug.Log ("ShowTutorial");
		// Step 0 pops the panel up and sets its text; step 1 only swaps the text through the
		// Tutorial object; any other step does nothing.
		if (i == 0) {
			GUIMessage.SetActive(false);
			msg.SetActive(false);
			PopUp();
			msg.GetComponent<GUIText>().text = "Tap anywhere to turn left.\nYou cannot turn right.\nIt is that simple :)";
			}
		if (i == 1) {
			string s = "Collect all the stars!\nBe careful, if you hit the side of the track,\n a star will die.";
			Tutorial.SendMessage("ChangeMessage", s);
			}
	}

	void  HideTutorialMessage ()
	{
		GameManager.Manager().GetData().tutorialPassed = true;
		Tutorial.SetActive(false);
		CountDown.SetActive(true);
		CountDown.GetComponent<Animator>().SetBool("idle", false);
	}

	IEnumerator WaitAndPopUp(int sec){
		yield return new WaitForSeconds (sec);
		PopUp ();
	}

	void PopUp(){

		GUIMessage.SetActive(true);
		msg.SetActive(true);
		// Scale and font size go back to PopUpAnim's starting values before StartPopUp animates
		// them, so every pop-up starts from the same size.
		GUIMessage.transform.localScale = Tutorial.GetComponent<PopUpAnim>().GetInitScale();
		msg.GetComponent<GUIText>().fontSize = Tutorial.GetComponent<PopUpAnim>().GetInitFontSize();
		Tutorial.SendMessage ("StartPopUp");
	}

	// Update is called once per frame
	void Update () {
		UpdateTime();
		// Trace: Start shows step 0. The first released touch moves to 1 and shows the second
		// text. The second touch sees state 1, hides the tutorial and marks it passed, then moves
		// to 2, which shows nothing.
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				if(!GameManager.Manager().GetData().tutorialPassed){
					if(tutorialState == 1){
						HideTutorialMessage();
					}
					tutorialState++;
					ShowTutorialMessage(tutorialState);
				}
			}
		}
		if(HUD != null){
			if(HUD.activeSelf){
				HUD.SendMessage("DisplayScoreBundle", score);
			}
		}

		if(!GameManager.Manager().GetData().tutorialPassed){
				// GUIText is placed in viewport coordinates, so the text follows the frame's world
				// position converted through the camera, while the panel itself stays centred on
				// the camera.
				Vector3 p = cam.GetComponent<Camera>().WorldToViewportPoint(Frame.transform.position);
				msg.transform.position = p;
				GUIMessage.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, GUIMessage.transform.position.z);
			

		}

	}
	 void OnGUI ()
	 {
	 }

	void UpdateTime(){
		if(isMeasuringTime){
			time += Time.deltaTime;
		}
		// Written every frame, even while paused, so the bundle always carries the current elapsed
		// time.
		score.currentTime = time;
	}
	
	void SetTargetStar(GameObject star){
		targetStar = star;
	}

	/// <summary>
	/// Sends Disable to the first star in list order whose controller is enabled and alive, so each
	/// call removes at most one star; null and dead stars are skipped.
	/// </summary>
	void DisableStar(){
		foreach(GameObject star in stars){
			if(star != null){
				StarContoller sc = star.GetComponent<StarContoller>();
				if(sc != null && sc.enabled && sc.alive){
					star.SendMessage("Disable");
					break;
				}
			}
		}
	}

	void RespawnCar(Transform pos){
		car.SendMessage("RespawnAtPosition", pos);
	}

	void LevelFinished(){
		// The cheer plays only when every star was collected and sound is on.
		if(starsCollected == stars.Count){
			if(GameManager.Manager().GetData().playSound){
				AudioController.SendMessage("CrowdCheersSound");
			}
		}
	Debug.Log("Level finnished...");
	HUD.SetActive(false);
		// EndGame pauses the timer rather than stopping it, so time still holds the race duration
		// for CalculateScore.
		EndGame();
	}

	void CalculateScore(){
		int bigStar = 0;
		Debug.Log("CalculateScore... bigstar: " + bigStar + " starCount: " + stars.Count + " starsCollected: " + starsCollected);
		// Example with 9 stars: 0 collected gives 0, 1 to 3 (9/3 = 3) give 1, 4 to 8 give 2, and
		// all 9 give 3. The division is an integer division: with 2 stars, 2/3 is 0, so collecting
		// 1 already gives 2.
		if(starsCollected == 0){
			bigStar = 0;
		}else if( starsCollected <= (stars.Count / 3) && starsCollected > 0){
			bigStar = 1;
		}else if(starsCollected < stars.Count){
			bigStar = 2;
		}else{
			bigStar = 3;
		}
		Debug.Log("CalculateScore after... bigstar: " + bigStar + " starCount: " + stars.Count + " starsCollected: " + starsCollected);
		// Faster runs score higher: 5 stars in 50 seconds with smoothScore 1 gives 10000 * 5 *
		// (1/50) = 1000.
		int calculatedScore = (int)(10000 * starsCollected * (smoothScore / time));
		GameManager.Manager().SetScore(levelName, bigStar, calculatedScore, time);
		EndMenu.GetComponent<EndMenuController>().ShowMenu(calculatedScore, bigStar);
	}

	void ShowEndMenu(){
		cam.SendMessage("SetPause", true);
		CalculateScore();
	}

	void PauseGame(){
		// Animator speed 0 freezes the countdown mid-animation; ContinueGame and ResetScene set it
		// back to 1.
		CountDown.GetComponent<Animator>().speed = 0;
		car.SendMessage("SetPause", true);
		Debug.Log("SetPause true called by: GameController (PauseGame)");
		PauseStopper();
		cam.SendMessage("SetPause", true);
	}

	void EndGame(){
		car.SendMessage("SlowDown");
		PauseStopper();
	}

	void ContinueGame(){
		CountDown.GetComponent<Animator>().speed = 1;
		Debug.Log("anim state Idle: " + CountDown.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		Debug.Log("anim state countdown: " + CountDown.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("countdown"));
		// The car is unpaused only when the countdown animator is in its Idle state; while the
		// countdown is still playing the car stays paused. The timer and camera resume either way.
		if(CountDown.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle")){
			car.SendMessage("SetPause", false);
		}
		Debug.Log("SetPause false called by: GameController (ContinueGame)");
		StartStopper();
		cam.SendMessage("SetPause", false);
	}

	/// <summary>
	/// Puts the level back to its starting state: counters and timer are zeroed and the countdown
	/// animator runs again. Reset goes to the car, the camera, tagged checkpoints and power-ups,
	/// the side menu and, when present, the start line, end line and toggle box.
	/// </summary>
	void ResetScene(){
		Debug.Log("Resetting scene...");
		time = 0;
		isMeasuringTime = false;
		EndMenu.SetActive (false);
		//Reset all variables
		starsCollected = 0;
		score.SetStar(starsCollected);

		CountDown.GetComponent<Animator>().speed = 1;
		
		//Respawn components
		car.SendMessage("Respawn");
		cam.SendMessage("Reset");
		GameObject[] cps = GameObject.FindGameObjectsWithTag("underpassCheckPoints");
		foreach(GameObject cp in cps){
			cp.SendMessage("Reset");
		}
		GameObject[] powerUps = GameObject.FindGameObjectsWithTag("powerUp");
		foreach(GameObject pU in powerUps){
			pU.SendMessage("Reset");
		}
		SideMenu.SendMessage("Reset");

		GameObject endLine = GameObject.Find("EndLine");
		if(endLine != null){
			Debug.Log ("endLine reset");
			endLine.SendMessage("Reset");
		}

		GameObject startLine = GameObject.Find("StartLine");
		if(startLine!= null){
			Debug.Log("StartLine reset");
			startLine.SendMessage("Reset");
		}

		GameObject toggleBox = GameObject.Find("ToggleBox");
		if(toggleBox != null){
			Debug.Log("Togglebox reached");
			toggleBox.SendMessage("Reset");
		}
		
		//Respawn HUD
		HUD.SetActive(true);
		// LevelFinished deactivated the HUD, so it is shown again before it receives the zeroed
		// bundle.
		HUD.SendMessage("DisplayScoreBundle", score);
		HUD.SendMessage("Reset");
	}

	void SetCheckPoint(Transform transform){
		Debug.Log("Setting checkpoint");
		lastCheckPointPos = transform;
	}

	void StarCollected(){
		// The log shows the count from before the increment.
		Debug.Log("Stars collected: " + starsCollected);
		starsCollected++;
		score.SetStar(starsCollected);
		if(HUD.activeSelf){
			HUD.SendMessage("DisplayScoreBundle", score);
		}
	}

	void StartStopper(){
		// Calling this while the timer already runs has no effect.
		if(!isMeasuringTime){
			Debug.Log("Stopper started. Time: " + time);
			isMeasuringTime = true;
		}
	}

	void StopStopper(){
		if(isMeasuringTime){
			Debug.Log("Stopper stopped. Time: " + time);
			isMeasuringTime = false;
			// The finished lap's time is stored in the bundle, then time starts again from 0.
			score.SetLapTime(time);
			time = 0;
		}
	}

	void PauseStopper(){
		Debug.Log("Stopper paused. Time: " + time);
		// Unlike StopStopper, time is kept, so StartStopper continues from the same value.
		isMeasuringTime = false;
	}

	void StartRace(){
		car.SendMessage("SetPause", false);
		Debug.Log ("SetPause false called by: GameController (StartRace)");
	}

}
