/*
 * Starts the main menu. It makes sure an AdController exists, counts the game start and saves it,
 * and asks the player to log in once. Each frame it turns the first touch into a point raycast and
 * forwards the hit to the tapped object by tag: ToggleState, ButtonPress or SelectLevel. A tap on
 * CloseButton hides the rating pop-up instead.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	private GameObject SocialControllerObject;
	GameObject GUIMessage;
	GameObject msg;
	GameObject RateMsg;
	private GameObject AdController;
	public GameObject AdPrefab;
	private bool rateShown;


	// Use this for initialization
	void Start () {

		AdController = GameObject.Find("AdController");

		// A newly created instance is named AdController so that GameObject.Find, here and in
		// GameController, can find it later; an existing one only gets a new banner request.
		if(AdController == null){
			AdController = Instantiate(AdPrefab) as GameObject;
			AdController.name = "AdController";
		}else{
			AdController.SendMessage("RequestBanner");
		}

		SocialControllerObject = GameObject.Find("GameManager");
		GUIMessage = GameObject.Find ("GUIMessage");
		msg = GameObject.Find ("GUI Text");
		RateMsg = GameObject.Find("RateMsg");

		GameManager.Manager().GetData().gameStartCount++;

		GameManager.Manager().Save();

		// showLogin is cleared after the first prompt, so the automatic login is not requested
		// again while this data is kept.
		if(!SocialController.isAuthenticated && GameManager.Manager().GetData().showLogin){
			SocialControllerObject.SendMessage("LogIn");
			GameManager.Manager().GetData().showLogin = false;
		}
	}

	
	// Update is called once per frame
	void Update () {
		 CheckClick();
 	}

	void OnGUI(){
	}

	void CheckClick(){
		if(Input.touchCount > 0){
			// Only the first touch, and only when it begins, is tested.
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position), Vector2.zero);
				if(hit.collider != null && hit.collider.tag == "toggleButton") {
					Debug.Log("object clicked: " + hit.transform.name);
					GameObject go = hit.transform.gameObject;
					go.SendMessage("ToggleState");
				}
				if(hit.collider != null && hit.collider.tag == "scaleButton") {
					Debug.Log("object clicked: " + hit.transform.name);
					GameObject go = hit.transform.gameObject;
					go.SendMessage("ButtonPress");
				}
				if(hit.collider != null && hit.collider.tag == "levelButton") {
					Debug.Log("object clicked: " + hit.transform.name);
					GameObject go = hit.transform.gameObject;
					go.SendMessage("SelectLevel");
				}
				if(hit.collider != null && hit.collider.name == "CloseButton") {
					Debug.Log("object clicked: " + hit.transform.name);
					HideRateMessage();
				}
				
				
			}
		}
	}

	void HideRateMessage(){
		GUIMessage.SetActive(false);
		msg.SetActive(false);
		RateMsg.SendMessage("StopPopUp");
	}
}
