using UnityEngine;

/// <summary>
/// The line a lap starts and ends on. While it is the start line, the Player crossing it starts the
/// stopwatch; once ToggleStartLine has made it the finish, crossing it ends the level. An EndLine is
/// the same class with isStartLine false.
/// </summary>
public class StartLineController : MonoBehaviour {

	public bool isStartLine = true;
	private bool initIsStartLine;
	private GameObject GameControllerObject;

	// Use this for initialization
	void Start () {
		initIsStartLine = isStartLine;
		GameControllerObject = GameObject.Find("GameControllerObject");
	}

	void SetIsStartLine(bool value){
		isStartLine = value;
	}

	void Reset(){
		isStartLine = initIsStartLine;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player"){
			if(isStartLine){
				GameControllerObject.SendMessage("StartStopper");
			}else{
				GameControllerObject.SendMessage("LevelFinished");
			}
		}
	}
}
