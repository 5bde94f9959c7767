/*
 * Runs the end-of-level overlay. Start caches child and scene objects and derives target scales
 * from the camera's orthographic size. ShowMenu stores the score, activates the object, positions
 * every element and starts two concurrent coroutines: one grows stars, buttons and score font from
 * zero over elementPopUpTime, and a fallback that snaps them to full size after fadeTimeout if
 * they are still small. Only when the growing coroutine ends does faded become true, letting
 * Update poll clicks that load the menu scene, reset the scene, or advance to the next level,
 * possibly after an interstitial ad.
 */
using UnityEngine;
using System.Collections;

public class EndMenuController : MonoBehaviour {

	private GameObject black;
	private GameObject scoreText;
	private GameObject menuButton;
	private GameObject nextButton;
	private GameObject replayButton;
	private GameObject starScore1;
	private GameObject starScore2;
	private GameObject starScore3;
	private GameObject gameController;
	private GameObject audioControllerObject;
	private Camera cam;
	private GameObject GUIMessage;
	/// <summary>
	/// Scene loaded by the menu button and by Next on the last level.
	/// </summary>
	private string menuName = "Paralax";
	private GameObject msg;
	private GameObject Frame;

	public float backgroundFadeInTime = 0.5F;
	public float elementPopUpTime = 0.2F;
	
	public Vector3 replayPos;
	public Vector3 nextPos;
	public Vector3 menuPos;
	public Vector3 star1Pos;
	public Vector3 star2Pos;
	public Vector3 star3Pos;
	
	private int height;
	private int width;
	private float worldScreenHeight;
	private float worldScreenWidth;
	private Vector3 center;
	
	/// <summary>
	/// Fraction of the world screen height used as the button side; e.g. orthographicSize 5 gives
	/// height 10, and 0.15 gives a scale of 1.5.
	/// </summary>
	public float btnRelativeToScreen;
	public float starRelativeToScreen;
	/// <summary>
	/// Makes Update keep GUIMessage centred on the camera, and makes Next return to the menu
	/// instead of loading a level.
	/// </summary>
	public bool lastLevel;
	
	private Color transparentBlack;
	private SpriteRenderer blackSpriteRenderer;
	
	private int score;
	private int starCount;
	
	/// <summary>
	/// Set once an interstitial reports it was shown, so the following Next click loads the level
	/// directly.
	/// </summary>
	private bool adShown;
	
	private float fadeTimeout;
	private bool menuComplete;
	
	private GameObject AdController;
	/// <summary>
	/// Gates CheckClick; true only after the pop-up coroutine finishes, and cleared by Replay and
	/// by the last-level path.
	/// </summary>
	private bool faded;
	
	private Vector3 buttonScale;
	private Vector3 starScale;
	private int initFontSize;

	// Use this for initialization
	void Start () {
		adShown = false;
		AdController = GameObject.Find("AdController");
		fadeTimeout = 1.0F;
		menuComplete = false;
		cam = GameObject.Find("Camera").GetComponent<Camera>();

		black = transform.Find("Black").gameObject;
		scoreText = transform.Find("ScoreText").gameObject;
		menuButton = transform.Find("MenuButton").gameObject;
		nextButton = transform.Find("NextButton").gameObject;
		replayButton = transform.Find("ReplayButton").gameObject;
		starScore1 = transform.Find ("StarScore1").gameObject;
		starScore2 = transform.Find ("StarScore2").gameObject;
		starScore3 = transform.Find ("StarScore3").gameObject;

		gameController = GameObject.Find("GameControllerObject");
		audioControllerObject = GameObject.Find("AudioController");
		GUIMessage = GameObject.Find("GUIMessage");
		Frame = GUIMessage.transform.Find("Frame").gameObject;
		msg = GameObject.Find("TutorialText");

		blackSpriteRenderer = black.GetComponent<SpriteRenderer>();
		// The colour set in the scene, including its alpha, is the target of the fade-in.
		transparentBlack = blackSpriteRenderer.color;
		
		// Font size the score text grows to during the pop-up.
		initFontSize = scoreText.GetComponent<GUIText>().fontSize;

		GameManager.Manager().showFBMessage = false;
		ScaleElements();
	}

	private bool ShowFullScreenAd()
	{
		if(AdController != null) {
			Debug.Log("AdController not null, ShowInterstitial called...");
			AdController adController = AdController.GetComponent<AdController>();
			// Returns whatever ShowInterstitial reports; a missing AdController object yields
			// false, which makes the caller load the level at once.
			return adController.ShowInterstitial();
		} else {
			Debug.Log("AdController is null !!!");
		}
		return false;
	}

	private void ScaleElements() {
		Debug.Log("ScaleElements called ");
		height = Screen.height;
		width = Screen.width;
		
		worldScreenHeight = cam.orthographicSize * 2f;
		// World width is height times aspect ratio; e.g. 10 units tall at 1920x1080 gives 17.78.
		worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		Vector2 scaledSize = new Vector2 (btnRelativeToScreen * worldScreenHeight, btnRelativeToScreen * worldScreenHeight);
		Debug.Log ("scaledSize: " + scaledSize);
		// Assigning a Vector2 to a Vector3 sets z to 0, so the target scales have a zero z
		// component.
		buttonScale = scaledSize;

		Vector2 starScaledSize = new Vector2 (starRelativeToScreen * worldScreenHeight, starRelativeToScreen * worldScreenHeight);
		starScale = starScaledSize;

	}

	private void Update() {
		if(faded) {
			CheckClick();
		}

		if(lastLevel) {
			// Follows the camera in x and y while keeping the message's own depth.
			GUIMessage.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, GUIMessage.transform.position.z);
			// GUIText is placed in viewport coordinates (0 to 1), so the frame's world position is
			// converted before the text is moved onto it.
			Vector3 pos = cam.WorldToViewportPoint(Frame.transform.position);
			msg.transform.position = pos;
		}
	}

	private void DebugLog(string msg) {
		Debug.Log("EndMenu: " + msg);
	}

	public void ShowMenu(int score, int starCount) {
		menuComplete = false;
		DebugLog("Show menu called...");
		this.score = score;
		this.starCount = starCount;
		// The object is activated before PopUpEndMenu because coroutines can only start on an
		// active GameObject.
		gameObject.SetActive(true);

		PopUpEndMenu();
	}

	public void FadeInBlackScreen() {
		blackSpriteRenderer.color = new Color(transparentBlack.r, transparentBlack.g, transparentBlack.b, 0);
		StartCoroutine(FadingIn(backgroundFadeInTime));
	}

	IEnumerator FadingIn(float time) {
		float startTime = Time.time;
		while (Time.time < startTime + time) {
			// Alpha rises linearly; e.g. with time 0.5, after 0.25 s the alpha is half of the
			// stored alpha.
			float tranparency = Mathf.Lerp(0F, transparentBlack.a, (Time.time - startTime) / time);
			Color c = new Color(transparentBlack.r, transparentBlack.g, transparentBlack.b, tranparency);
			blackSpriteRenderer.color = c;
			yield return null;
		}
	}
	
	private void PopUpEndMenu() {
		DebugLog("PopUpEndMenu called...");
		PositionButtonsAndSetScore(score, starCount);

		StartCoroutine(PoppingUpEndMenu(elementPopUpTime, starScale, buttonScale, initFontSize));
		// Both coroutines run at once; the second one acts only if the first has not grown the
		// elements far enough by the time it wakes.
		StartCoroutine(WaitAndForceShowMenu(fadeTimeout, starScale, buttonScale, initFontSize));
	}

	IEnumerator WaitAndForceShowMenu(float sec, Vector3 s1, Vector3 nb, int fontSize) {
		DebugLog ("WaitAndForceShowMenu called...");
		yield return new WaitForSeconds(sec);
		DebugLog ("WaitAndForceShowMenu second passed...");
		DebugLog ("WaitAndForceShowMenu menuComplete: " + menuComplete);
		// Only the x scale of the first star and of the menu button is tested against 0.2; if
		// either is below it, everything is set to its final size.
		if(starScore1.transform.localScale.x < 0.2 || menuButton.transform.localScale.x < 0.2) {
			ForceShowButtons (s1, nb, fontSize);
		}
	}

	IEnumerator PoppingUpEndMenu(float time, Vector3 s1, Vector3 nb, int fontSize) {
		DebugLog ("PoppingUpEndMenu called...");
		DebugLog("Target Star scale: " + s1);
		DebugLog("Target Button scale: " + nb);
		DebugLog("Target Font size: " + fontSize);
		float startTime = Time.time;
		while (Time.time < startTime + time) {
			// t is the elapsed fraction; e.g. with time 0.2, after 0.05 s t is 0.25, so stars and
			// buttons are at a quarter of their target and the font is (int)(fontSize × 0.25).
			float t = Mathf.Lerp(0F, 1F, (Time.time - startTime) / time);
			Vector3 vSize = s1 * t;
			starScore1.transform.localScale = vSize;
			starScore2.transform.localScale = vSize;
			starScore3.transform.localScale = vSize;

			vSize = nb * t;
			nextButton.transform.localScale = vSize;
			menuButton.transform.localScale = vSize;
			replayButton.transform.localScale = vSize;

			scoreText.GetComponent<GUIText>().fontSize = (int)(fontSize * t);
			
			yield return null;
		}
		DebugLog ("PoppingUpEndMenu ended...");
		DebugLog ("Current Star scale: " + starScore1.transform.localScale);
		DebugLog ("Current Button scale: " + nextButton.transform.localScale);
		DebugLog ("Current Font size: " + scoreText.GetComponent<GUIText>().fontSize);

		// Clicks are enabled only here, after the growth loop has ended.
		faded = true;
		menuComplete = true;
	}

	private void ForceShowButtons(Vector3 s1, Vector3 nb, int fontSize) {
		DebugLog ("ForceShowButtons called...");
		DebugLog("Target Star scale: " + s1);
		DebugLog("Target Button scale: " + nb);
		DebugLog("Target Font size: " + fontSize);
		starScore1.transform.localScale = s1;
		starScore2.transform.localScale = s1;
		starScore3.transform.localScale = s1;
		nextButton.transform.localScale = nb;
		menuButton.transform.localScale = nb;
		replayButton.transform.localScale = nb;
		scoreText.GetComponent<GUIText>().fontSize = fontSize;
	}

	// deprecated...
	IEnumerator PoppinUpEndMenuElement(float time, GameObject item, Vector3 targetSize) {
		float startTime = Time.time;
		while (Time.time < startTime + time) {
			float sizeX = Mathf.Lerp(0F, targetSize.x, (Time.time - startTime) / time);
			float sizeY = Mathf.Lerp(0F, targetSize.y, (Time.time - startTime) / time);
			Vector3 vSize = new Vector3(sizeX, sizeY, 0F);
			
			item.transform.localScale = vSize;
			yield return null;
		}
	}
	
	private void OnGUI() {
	}
	
	private void CheckClick() {
		if(Input.GetMouseButtonDown(0)) {
			// A raycast with a zero direction returns the collider lying under the clicked world
			// point.
			RaycastHit2D hit = Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hit.collider != null && hit.collider.name == "MenuButton") {
				Debug.Log("object clicked: " + hit.transform.name);
				Application.LoadLevelAsync(menuName);
			} else if (hit.collider != null && hit.collider.name == "NextButton") {
				Debug.Log("object clicked: " + hit.transform.name);
				LevelData nextLevel = GameManager.Manager().getNextLevel();
				// With no next level the click is ignored.
				if(nextLevel == null) {
					return;
				}
				Debug.Log ("next level: " + nextLevel.levelName);
				// On the last level an unlocked next level sends the player to the menu with
				// showFBMessage set, and clearing faded stops further clicks.
				if(lastLevel && nextLevel.unlocked) {
					GameManager.Manager().showFBMessage = true;
					Application.LoadLevelAsync(menuName);
					faded = false;
					return;
				} else if(nextLevel != null && nextLevel.unlocked) {
					// The first Next click tries an interstitial; if it is shown the level is not
					// loaded yet and a second click loads it; if no ad is shown the level loads
					// immediately.
					if(adShown) {
						LoadNextLevel();
					} else {
						bool showAd = ShowFullScreenAd();
						if(showAd) {
							adShown = true;
						} else {
							LoadNextLevel();
						}
					}
				}
			} else if (hit.collider != null && hit.collider.name == "ReplayButton") {
				Debug.Log("object clicked: " + hit.transform.name);
				// The game controller resets the scene through SendMessage; clearing faded stops
				// clicks until the menu has popped up again.
				gameController.SendMessage("ResetScene");
				faded = false;
			}
		}
	}

	private void LoadNextLevel() {
		LevelData data = GameManager.Manager().getNextLevel();
		Application.LoadLevelAsync(data.levelName);
	}

	private void PositionButtonsAndSetScore(int score, int starCount) {
		int height = Screen.height;
		int centerHeight = Screen.height / 2;
		int width = Screen.width;
		int centerWidth = Screen.width / 2;
		
		float worldScreenHeight = cam.orthographicSize * 2f;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		// World position of the screen centre, used as the origin for every element.
		Vector3 center = cam.ScreenToWorldPoint(new Vector2(centerWidth, centerHeight));
		black.gameObject.transform.position = new Vector3(center.x, center.y, black.gameObject.transform.position.z);

		// The score text is a GUIText, so its position is the centre in viewport coordinates,
		// roughly (0.5, 0.5).
		Vector2 scoreTextScreenPosition = cam.WorldToViewportPoint(new Vector3(center.x, center.y, 0));
		scoreText.gameObject.transform.position = scoreTextScreenPosition;
		scoreText.GetComponent<GUIText>().text = score.ToString();

		starScore1.gameObject.transform.position = CalcRelPos (star1Pos, center, worldScreenWidth, worldScreenHeight);
		starScore2.gameObject.transform.position = CalcRelPos (star2Pos, center, worldScreenWidth, worldScreenHeight);
		starScore3.gameObject.transform.position = CalcRelPos (star3Pos, center, worldScreenWidth, worldScreenHeight);

		// A starCount outside 0 to 3 matches no case and leaves every star animator unchanged.
		switch(starCount) {
		case 0:
			starScore1.GetComponent<Animator>().SetBool("alive", false);
			starScore2.GetComponent<Animator>().SetBool("alive", false);
			starScore3.GetComponent<Animator>().SetBool("alive", false);
			break;
		case 1:
			starScore1.GetComponent<Animator>().SetBool("alive", true);
			starScore2.GetComponent<Animator>().SetBool("alive", false);
			starScore3.GetComponent<Animator>().SetBool("alive", false);
			break;
		case 2:
			starScore1.GetComponent<Animator>().SetBool("alive", true);
			starScore2.GetComponent<Animator>().SetBool("alive", true);
			starScore3.GetComponent<Animator>().SetBool("alive", false);
			break;
		case 3:
			starScore1.GetComponent<Animator>().SetBool("alive", true);
			starScore2.GetComponent<Animator>().SetBool("alive", true);
			starScore3.GetComponent<Animator>().SetBool("alive", true);
			break;
		}

		menuButton.gameObject.transform.position = CalcRelPos(menuPos, center, worldScreenWidth, worldScreenHeight);
		LevelData nextLevel = GameManager.Manager().getNextLevel();
		// Without an unlocked next level the button is tinted grey; clicks on it are still
		// handled, but CheckClick ignores them because the level is locked.
		if(nextLevel != null && nextLevel.unlocked) {
			EnableButton(nextButton);
		} else {
			DisableButton(nextButton);
		}
		nextButton.gameObject.transform.position = CalcRelPos(nextPos, center, worldScreenWidth, worldScreenHeight);
		replayButton.gameObject.transform.position = CalcRelPos(replayPos, center, worldScreenWidth, worldScreenHeight);
	}

	private Vector3 CalcRelPos(Vector3 pos, Vector3 center, float worldScreenWidth, float worldScreenHeight) {
		// Offsets are fractions of the world screen size; e.g. pos (0.2, -0.1) with width 17.78
		// and height 10 gives centre plus (3.56, -1.0), with z taken directly from pos.
		return new Vector3(center.x + (worldScreenWidth * pos.x), center.y + (worldScreenHeight * pos.y), pos.z);
	}

	private void EnableButton(GameObject btn) {
		Color32 alpha = new Color32();
		// A new Color32 starts with every channel at zero, so all four channels are set here to
		// make the sprite fully opaque white.
		alpha.a = 255;
		alpha.r = 255;
		alpha.g = 255;
		alpha.b = 255;
		btn.transform.GetComponent<SpriteRenderer>().color = alpha;
	}
	
	private void DisableButton(GameObject btn) {
		Debug.Log ("Disable called..");
		Color32 alpha = new Color32();
		alpha.a = 255;
		// Channels of 120 out of 255 give the opaque grey tint that marks the button as
		// unavailable.
		alpha.r = 120;
		alpha.g = 120;
		alpha.b = 120;
		Debug.Log("Setting color on: " + transform.name);
		btn.transform.GetComponent<SpriteRenderer>().color = alpha;
	}
}
