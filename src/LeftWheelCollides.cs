/*
 * Turns a wheel object about its own up axis whenever it collides with an object tagged wall.
 */
using UnityEngine;

public class LeftWheelCollides : MonoBehaviour {

	public float turn = 10f;
	public  bool isLeftWheel = true;

	int direction = 1;

	// Use this for initialization
	void Start () {
		// Left wheels turn by +turn degrees and others by -turn: with turn 10 that is +10 or -10
		// degrees per wall contact.
		if(isLeftWheel){
			direction = 1;
		}else{
			direction = -1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter( Collision collision){
		Debug.Log ("Collision happened: between " + collision.gameObject.name + " and " + gameObject.name);
		Debug.Log("Collision point: " + collision.contacts[0].point);
		if(collision.gameObject.tag == "wall"){
			Debug.Log ("Translation happened, turn: " + (direction * turn));
			transform.RotateAround(transform.position, transform.up, direction * turn);
		}
	}
}
