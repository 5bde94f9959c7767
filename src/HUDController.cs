/*
 * Lays out the in-race HUD for an orthographic camera. Sizes and positions are fractions of the
 * visible world height and width and are recomputed every frame around the screen centre. It shows
 * the star count from the ScoreBundle sent by GameController. Once the tutorial is passed, a click
 * on the pause button sends PauseGame and opens the side menu.
 */
using UnityEngine;

public class HUDController : MonoBehaviour {
	
	GameObject PauseButton;
	/// <summary>
	/// Offset from the screen centre as a fraction of world width (x) and world height (y); z is
	/// used directly as the world z.
	/// </summary>
	public Vector3 pauseBtnRelPos;
	GameObject Star;
	public Vector3 starRelPos;
	Camera cam;
	int height;
	int verticalCenter;
	int width;
	int horizontalCenter;
	float worldScreenHeight;
	float worldScreenWidth;
	Vector3 center;
	GameObject SideMenu;
	GameObject GameController;
	GameObject Score;
	GameObject CountDown;
	//How large relative the screenheight should the pausebtn be, between 0.0f - 1.0f
	public float pauseBtnRelativeToScreen;
	public float starScoreRelativeToScreen;


	// Use this for initialization
	void Start () {
		cam = GameObject.Find("Camera").GetComponent<Camera>();
		GameController = GameObject.Find("GameControllerObject");
		CountDown = GameObject.Find("CountDown");
		PauseButton = transform.Find("PauseButton").gameObject ;
		Star = transform.Find("HUDStar").gameObject ;
		Score = transform.Find("HUDScore").gameObject ;
		// Screen size is read only once here, so later resolution changes are not picked up.
		height = Screen.height;
		verticalCenter = height / 2;
		width = Screen.width;
		horizontalCenter = width / 2;
		worldScreenHeight = cam.orthographicSize*2;
		// World width follows the aspect ratio: orthographicSize 5 on a 1920x1080 screen gives
		// height 10 and width 10 / 1080 * 1920 ≈ 17.78.
		worldScreenWidth  = ((worldScreenHeight / Screen.height) * Screen.width);

		SideMenu = GameObject.Find("SideMenu");
		ScaleElements();
		Debug.Log("worldScreenHeight height: " + worldScreenHeight + " pause btn: " + PauseButton.GetComponent<SpriteRenderer>().bounds.size);
	}

	void DisplayScoreBundle(ScoreBundle sb){
		// Shows collected over total, for example 4/9.
		Score.GetComponent<GUIText>().text = sb.stars + "/" + sb.starCount;
	}

	// Update is called once per frame
	void Update () {
		PositionElements();
		CheckClick();
	}

	void ScaleElements(){
		//Basic rule: GUI elements scales by screenheight
		PauseButton.transform.localScale = new Vector2(pauseBtnRelativeToScreen * worldScreenHeight, pauseBtnRelativeToScreen * worldScreenHeight);
		Star.transform.localScale = new Vector2(starScoreRelativeToScreen * worldScreenHeight, starScoreRelativeToScreen * worldScreenHeight);
	}

	void Reset(){
		PositionElements();
	}

	void PositionElements(){
		center = cam.ScreenToWorldPoint(new Vector2(horizontalCenter, verticalCenter));
		CountDown.transform.position = new Vector3(center.x, center.y, CountDown.transform.position.z);
		// With a world width of 17.78, a pauseBtnRelPos.x of 0.45 puts the button 8 world units
		// right of centre.
		PauseButton.transform.position = new Vector3(center.x + worldScreenWidth * pauseBtnRelPos.x, center.y + worldScreenHeight * pauseBtnRelPos.y,pauseBtnRelPos.z);
		Star.transform.position = new Vector3(center.x + worldScreenWidth * starRelPos.x, center.y + worldScreenHeight * starRelPos.y,starRelPos.z);
		// The score text sits three quarters of a star width left of the star. It is converted to
		// viewport coordinates because GUIText is positioned in viewport space.
		Vector3 newScorePos = new Vector3(Star.transform.position.x - (Star.GetComponent<SpriteRenderer>().bounds.size.x * 0.75f), Star.transform.position.y, Star.transform.position.z);
		Vector2 cp = cam.WorldToViewportPoint(newScorePos);
		Score.transform.position = cp;
	}

	//Checks if touch is on some element in the hud
	void CheckClick(){
		if(Input.GetMouseButtonDown(0)){
			if(GameManager.Manager().GetData().tutorialPassed){
				// A zero direction turns the raycast into a point test at the click position.
				RaycastHit2D hit = Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				if(hit.collider != null && hit.collider.name == "PauseButton"){
					GameController.SendMessage("PauseGame");
					Debug.Log("object clicked: " + hit.transform.name);
					SideMenu.SendMessage("ShowMenu");
				}
			}
		}
	}
	
}
