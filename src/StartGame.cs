/*
 * Loads levelName synchronously when a touch begins, or a mouse click lands, on any 2D collider
 * under the pointer.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	public string levelName="Level1";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CheckClick();
	}

	void LoadLevel(){
		Debug.Log("Loading level: " + levelName);
		Application.LoadLevel(levelName);
	}

	void CheckClick(){
		//Checking Touch Input
		if(Input.touchCount > 0){
			// Each beginning touch that hits a collider calls LoadLevel, so several touches in one
			// frame can trigger the load more than once.
			for(int i=0; i<Input.touchCount; i++){
				Touch	touch = Input.GetTouch(i);
				if(touch.phase ==TouchPhase.Began){
					// A ray with zero direction only tests the collider at the touch point.
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);
					if (hit.collider != null){
					    Debug.Log("Target Position: " + hit.collider.gameObject.transform.position);
						LoadLevel();
					}
				}
			}
		}
		//Checking Mouse Input
		if(Input.GetMouseButtonDown(0)) {
			Debug.Log("button clicked: ");
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hit.collider != null){
				Debug.Log("Target clicked: " + hit.collider.gameObject.name);
				LoadLevel();
			}
		}


	}


}
