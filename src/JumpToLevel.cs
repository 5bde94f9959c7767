/*
 * Loads the scene named by levelName when its GUITexture button, pinned at viewport position (0.2,
 * 0.2), is touched or clicked.
 */
using UnityEngine;

public class JumpToLevel : MonoBehaviour {


	public string levelName;
	
	GUITexture button;
	
	// Use this for initialization
	void Start () {
		button = gameObject.GetComponent<GUITexture>();
		button.transform.position = new Vector3(0.2f, 0.2f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		CheckClick();
	}
	
	void LoadLevel(){
		Debug.Log ("Loading level: " + levelName);
		Application.LoadLevel(levelName);
	}
	
	void CheckClick(){
		if(Input.touchCount > 0){
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					// Only touches that begin inside the button's screen rectangle count.
					if (button.GetScreenRect().Contains(touch.position)) {
						LoadLevel();
					}
				}
			}
		}
		if( Input.GetMouseButtonDown(0) &&
		   button.HitTest( Input.mousePosition) ) {
			LoadLevel();
		}
	}
}
