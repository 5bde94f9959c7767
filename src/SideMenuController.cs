/*
 * Runs a pause side menu in which a panel slides in from the left edge while a black overlay fades
 * up to 75% alpha. Start finds the objects, zeroes the overlay alpha, and calls Reset, which
 * scales the panel to screen height and parks it just off the left edge, storing that spot as
 * outPos. ShowMenu and HideMenu start iTween value tweens whose onupdate callbacks, UpdateMenuPos
 * and ChangeAlpha, apply each value as it changes. Sliding out tells the game controller to
 * ContinueGame. Update checks each frame for clicks on the Menu, Replay and Play buttons.
 */
using UnityEngine;
using System.Collections;

public class SideMenuController : MonoBehaviour {
	private GameObject Black;
	private float initAlpha;
	private GameObject SideMenuBase;
	private GameObject GameController;
	private GameObject PauseButton;

	private Camera cam;
	private Vector3 outPos;

	public string menuName;
	public float fadeTime = 0.2f;

	// Use this for initialization
	void Start () {
		Black = transform.Find("Black").gameObject;
		cam = GameObject.Find("Camera").GetComponent<Camera>();
		GameController = GameObject.Find("GameControllerObject");
		PauseButton = GameObject.Find("PauseButton");
		initAlpha = Black.GetComponent<SpriteRenderer>().color.a;
		Color32 c = Black.GetComponent<SpriteRenderer>().color;
		// Alpha 0 keeps the overlay invisible until ShowMenu fades it in.
		Black.GetComponent<SpriteRenderer>().color = new Color32(c.r, c.g, c.b, 0);
		SideMenuBase = GameObject.Find("SideMenuBase");

		Reset();
	}
	
	// Update is called once per frame
	void Update () {
		CheckClick();
	}

	void ShowMenu(){
		Debug.Log("Show Menu called");
		PauseButton.SetActive(false);
		Hashtable tween = iTween.Hash("from", 0.0f, "to", 0.75f, "time", fadeTime, "onupdate", "ChangeAlpha");
		iTween.ValueTo(this.gameObject, tween);
		// Resizing right before SlideIn restarts the panel from the off-screen spot and refreshes
		// outPos, so the slide distance matches the current screen.
		ResizeAndPositionSideMenu();
		SlideIn();
		PauseButton.SetActive(false);
	}

	void HideMenu(){
		Debug.Log("Hide Menu called");
		Hashtable tween = iTween.Hash("from", 0.75f, "to", 0.0f, "time", fadeTime, "onupdate", "ChangeAlpha");
		iTween.ValueTo(this.gameObject, tween);
		SlideOut();
		PauseButton.SetActive(true);
	}

	void SlideIn(){
		// Moves right by 75% of the panel's scaled width, measured from where the panel
		// currently is.
		Vector3 inPos = new Vector3(SideMenuBase.transform.position.x+SideMenuBase.GetComponent<SpriteRenderer>().bounds.size.x*0.75f , SideMenuBase.transform.position.y, SideMenuBase.transform.position.z);
		Hashtable tween = iTween.Hash("from", SideMenuBase.transform.position.x, "to", inPos.x, "time", fadeTime, "onupdate", "UpdateMenuPos");
		iTween.ValueTo(gameObject, tween);
	}

	void SlideOut(){
		// Slides back to the outPos saved by the last resize; SlideOutComplete then resumes the
		// game.
		Hashtable tween = iTween.Hash("from", SideMenuBase.transform.position.x, "to", outPos.x, "time", fadeTime, "onupdate", "UpdateMenuPos", "oncomplete", "SlideOutComplete");
		iTween.ValueTo(gameObject, tween);
	}
	void SlideOutComplete(){
		GameController.SendMessage("ContinueGame");
	}

	void UpdateMenuPos(float pos){
		SideMenuBase.transform.position = new Vector3(pos, SideMenuBase.transform.position.y, SideMenuBase.transform.position.z);
	}

	void ChangeAlpha(float val){

		Color c = Black.GetComponent<SpriteRenderer>().color;
		c.a = val;
		Black.GetComponent<SpriteRenderer>().color = c;
	}

	void ResizeAndPositionSideMenu(){
		Debug.Log("resizing side menu...");
		float h = cam.orthographicSize * 2.0f;
		// The sprite's own bounds ignore scale, so the scale set below is absolute: an
		// orthographic size of 5 gives h = 10, and a sprite 2.5 units tall gets scale 4.
		float sh = SideMenuBase.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
		float sw = SideMenuBase.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		float nsh = h/sh;
		Debug.Log("Change height from:" + sh + " to: " + nsh);
		SideMenuBase.transform.localScale = new Vector3(nsh, nsh, SideMenuBase.transform.localScale.z);
		// The viewport point (0,0) is the bottom-left corner, so corner.x is the left screen edge
		// in world units.
		Vector3 corner = cam.ViewportToWorldPoint(new Vector3(0, 0, cam.nearClipPlane));
		// Places the panel centre half its scaled width left of the screen edge.
		float nx = corner.x - SideMenuBase.GetComponent<SpriteRenderer>().bounds.size.x/2;
		float ny = cam.transform.position.y;
		SideMenuBase.transform.position = new Vector3(nx, ny, SideMenuBase.transform.position.z);
		Debug.Log("ResizeAndPositionSideMenu");
		outPos = SideMenuBase.transform.position;
	}

	void Reset(){
		ResizeAndPositionSideMenu();
		Color c = Black.GetComponent<SpriteRenderer>().color;
		c.a = 0;
		Black.GetComponent<SpriteRenderer>().color = c;
	}

	void CheckClick(){
		if(Input.GetMouseButtonDown(0)) {
			// A ray with zero direction only tests colliders under the click point.
			RaycastHit2D hit = Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			// Buttons are told apart by collider name only.
			if(hit.collider != null && hit.collider.name == "MenuButton"){
				Application.LoadLevelAsync(menuName);
			}else if(hit.collider != null && hit.collider.name == "ReplayButton"){
				// Replay snaps the panel and overlay back without tweening, shows the pause button
				// again, and asks the controller to reset the scene.
				Reset();
				PauseButton.SetActive(true);
				GameController.SendMessage("ResetScene");
			}else if(hit.collider != null && hit.collider.name == "PlayButton"){
				HideMenu();
			}
		}
	}

}
