/*
 * Pushes a 2D body along its local -x direction with a constant force on every physics step, and
 * gives it one torque kick per mouse press. Respawn returns it to the pose captured in Start, and
 * Brake zeroes its linear and angular velocity.
 */
using UnityEngine;
using System.Collections;

public class CarControllerBouncy : MonoBehaviour {

	public float force = 10f;
	public float torque = -10f;
	private Rigidbody2D body;
	private bool clickHappening = false;
	private bool pressPending = false;
	private Vector3 startPos;
	private Quaternion startRot;
	
	void Start () {
		body = gameObject.GetComponent<Rigidbody2D>();
		startPos = transform.position;
		startRot = transform.rotation;
	}

	void Update () {
		// GetMouseButtonDown is true only during the frame of the press, and FixedUpdate may not
		// run in that frame, so the press is kept in a flag until the next physics step reads it.
		if (Input.GetMouseButtonDown (0)) {
			pressPending = true;
		}
	}

	IEnumerator waitSecondsAndInvertFreeze(int i)
	{
		Debug.Log("before wait");
		
		// Only waits i seconds; nothing runs after the wait.
		yield return new WaitForSeconds(i);
	}

	void Respawn() {
		transform.position = startPos;
		transform.rotation = startRot;
		Brake();
	}
	
	void FixedUpdate () {
		// TransformDirection follows the car's rotation, so the push turns with the body; its size
		// is force, 10 by default, against local right.
		Vector3 dir = transform.TransformDirection(Vector3.right);
		Vector2 dir2 = new Vector2(dir.x, dir.y);
		body.AddForce(-1f*force*dir2);

		if (pressPending) {
			// Torque is applied once per press, on the first physics step after it.
			pressPending = false;
			body.AddTorque(torque);
				}
	}

	void Brake()
	{
		body.velocity = Vector2.zero;
		body.angularVelocity = 0;
	}

	void checkMouseButtonState()
	{
		if(Input.GetMouseButtonUp(0))
		{
			clickHappening = false;
		}
		if(Input.GetMouseButtonDown(0))
		{
			clickHappening = true;
		}
	}

	void CheckTouchState(){
		if (Input.touchCount > 0 && (Input.GetTouch(0).phase != TouchPhase.Ended && Input.GetTouch(0).phase != TouchPhase.Canceled))
		{ 
			Debug.Log("Screen touched");
			clickHappening = true;
		}
		else
		{
			Debug.Log("Screen touch stopped");
			clickHappening = false;
		}
	}
	private bool checkTouchOld() {
		if (Input.GetMouseButtonDown(0))
		{
			Debug.Log("Pressed left click.");
			return true;
		}
		
		for (int i = 0; i < Input.touchCount; ++i) {
			if (Input.GetTouch(i).phase == TouchPhase.Began) {
				Debug.Log("I've been touched!");
				return true;
			}
		}
		return false;
	}

}
