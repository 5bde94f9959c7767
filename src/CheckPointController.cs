/*
 * Reports this checkpoint once to the game controller: the first Player-tagged entry sends the
 * parent object's Transform to GameControllerObject as SetCheckPoint, and Reset re-arms it.
 */
using UnityEngine;

public class CheckPointController : MonoBehaviour {
	private bool reached;
	// Use this for initialization
	void Start () {
		reached = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player" && !reached) {
			Debug.Log("Checkpoint reached! ");
			Debug.Log("Parent name " + transform.parent.gameObject.name + " position: " +
			          transform.parent.gameObject.transform.position);
			GameObject gameContrObj = GameObject.Find("GameControllerObject");
			gameContrObj.SendMessage("SetCheckPoint", transform.parent.gameObject.transform);
			// Set after sending so later entries are ignored until Reset.
			reached = true;
		}
	}

	void Reset() {
		reached = false;
	}
}
