using UnityEngine;

public class CarTrackCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter2D(Collision2D coll){
		Debug.Log ("Collision detected by: " + gameObject.name);
	}

	/// <summary>
	/// A Player-tagged object entering this trigger resets the scene.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Player") {
						GameObject.Find ("GameControllerObject").SendMessage("ResetScene");
				}
	}
}
