/*
 * Fits an orthographic camera to a background sprite and then places menu objects at positions
 * given as fractions of the visible area. Start finds the objects by name and calls
 * PositionElements once. That call sizes the camera from the background height, stores the
 * world-space screen height and width, and centres the camera on the background. Update then
 * repositions the buttons every frame from those stored sizes through CalcRelPos, so it depends on
 * Start having run first.
 */
using UnityEngine;

public class PositionMenuObjects : MonoBehaviour {

	public string backgroundName;

	private GameObject MusicButton;
	private GameObject PlayButton;
	private GameObject SoundButton;
	private GameObject UturnTitle;
	private GameObject RoundStain;
	private GameObject RateIcon;
	private GameObject LeaderBoardIcon;
	private GameObject Background;

	private float worldScreenHeight, worldScreenWidth; 

	/// <summary>
	/// In each relative position, x and y are measured from the background centre in half-widths
	/// and half-heights of the visible area, so -1 and 1 land on the screen edges; z is used
	/// unchanged.
	/// </summary>
	public Vector3 musicBtnRelativePos, soundBtnRelativePos, playBtnRelativePos, titleRelativePos, fbRelativePos, leaderboardRelativePos;
	// Use this for initialization
	void Start () {
		MusicButton = GameObject.Find("MusicButton");
		PlayButton = GameObject.Find("PlayButton");
		SoundButton = GameObject.Find("SoundButton");
		UturnTitle = GameObject.Find("U-turn");
		RoundStain = GameObject.Find("RoundStain");
		RateIcon = GameObject.Find("RateBtn");
		LeaderBoardIcon = GameObject.Find("Leaderboard");

		PositionElements();
	
	}
	
	// Update is called once per frame
	void Update () {
		PositionButtons();
	}

	private void PositionElements(){
		PositionCamera();

	}

	private void PositionCamera(){
		Background = GameObject.Find(backgroundName);
		SpriteRenderer s = Background.GetComponent<SpriteRenderer>();
		float backHeight = s.bounds.size.y;
		float backWidth = s.bounds.size.x;


		Camera cam = gameObject.GetComponent<Camera>();
		// Setting half the sprite height as the orthographic size makes the background exactly
		// fill the screen vertically.
		cam.orthographicSize = backHeight/2;

		this.worldScreenHeight = cam.orthographicSize * 2.0f;
		// Width comes from the aspect ratio: a world height of 10 on a 1920x1080 screen gives 10 /
		// 1080 * 1920 ≈ 17.78.
		this.worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		this.transform.position = new Vector3(Background.transform.position.x, Background.transform.position.y, this.transform.position.z);
	}

	void PositionButtons(){
		MusicButton.transform.position = CalcRelPos(musicBtnRelativePos);
		PlayButton.transform.position = CalcRelPos(playBtnRelativePos);
		SoundButton.transform.position = CalcRelPos(soundBtnRelativePos);
		UturnTitle.transform.position = CalcRelPos(titleRelativePos);
		RateIcon.transform.position = CalcRelPos(fbRelativePos);
		LeaderBoardIcon.transform.position = CalcRelPos(leaderboardRelativePos);

		// RoundStain is only detached from its parent here; this script never moves it.
		RoundStain.transform.parent = null;
	}

	Vector3 CalcRelPos(Vector3 pos){
		// Example: a background at (0,0) with a world width of 17.78 and pos.x of 0.5 gives x =
		// 8.89 * 0.5 ≈ 4.44.
		Vector3 newPos = new Vector3(Background.transform.position.x+((worldScreenWidth/2) * pos.x), 
		                             Background.transform.position.y+((worldScreenHeight/2)*pos.y), pos.z);
		return newPos;
	}
}
