using UnityEngine;

public class GUIScript : MonoBehaviour {
	private GUITexture button;

	// Use this for initialization
	void Start () {
		button = gameObject.GetComponent<GUITexture>();
		// GUITexture positions are in viewport space, so this is 20% in from the bottom-left.
		button.transform.position = new Vector3(0.2F, 0.2F, 0F);
	}
	
	// Update is called once per frame
	void Update () {
		CheckRestartClick();
	}

	private void CheckRestartClick() {
		// Handle native touch events
		if (Input.touchCount > 0) {
			// Every touch that begins inside the button sends ResetScene, so several fingers can
			// reset more than once in a frame.
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					if (button.GetScreenRect().Contains(touch.position)) {
						GameObject gameContrObj = GameObject.Find("GameControllerObject");
						gameContrObj.SendMessage("ResetScene");
						Debug.Log("Button clicked");
					}
				}
			}
		}
		
		// Simulate touch events from mouse events
		if (Input.GetMouseButtonDown(0)) {
			// Mouse path for clicks; HitTest checks the texture's screen rect.
			if(button.HitTest(Input.mousePosition)) {
				GameObject gameContrObj = GameObject.Find("GameControllerObject");
				gameContrObj.SendMessage("ResetScene");
				Debug.Log("Button clicked");
			}
		}
	}
}
