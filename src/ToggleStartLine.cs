using UnityEngine;

/// <summary>
/// Tells StartLine, once per reset, that it is no longer the start line when the Player first
/// passes this trigger.
/// </summary>
public class ToggleStartLine : MonoBehaviour {

	private bool collisionHappened;

	// Use this for initialization
	void Start () {
		collisionHappened = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) {
		// The flag limits this to the first Player contact until Reset.
		if(other.gameObject.tag == "Player" && !collisionHappened){
			collisionHappened = true;
			GameObject startLine = GameObject.Find("StartLine");
			startLine.SendMessage("SetIsStartLine", false);
		}
	}

	void Reset(){
		collisionHappened = false;
	}
}
