using UnityEngine;

public class CarTrackColliderBouncy : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	/// <summary>
	/// Player hits on a solid collider and entries into the trigger both send Brake, but to
	/// different objects: the named car here, and the entering object in the trigger handler.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll){
		Debug.Log ("Collision detected by: " + gameObject.name);
		if (coll.gameObject.tag == "Player") {
			GameObject.Find ("car_fbx").SendMessage ("Brake");
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Player") {
			other.gameObject.SendMessage("Brake");
		}
	}
}
