/*
 * Drives a wheel-collider car: FixedUpdate turns a tap or held click into a front-wheel steer
 * angle and applies rear-wheel motor torque while the body is below maxSpeed. The freeze flag
 * gates all driving. Start and both respawn methods set it and start waitSecondsAndInvertFreeze,
 * which releases the rear brakes and clears it a second later. A wall collision applies an impulse
 * along the contact normal. While contact lasts, OnCollisionStay ramps steer up or down depending
 * on which side the wall touches, and stuckToWall keeps click input from overwriting that steer
 * until OnCollisionExit zeroes it.
 */
using UnityEngine;
using System.Collections;

public class CarController : MonoBehaviour {

	public Transform[] frontWheels = new Transform[2];
	public Transform[] rearWheels = new Transform[2];
	public Vector3 center = new Vector3(0, -0.5f, 0.3f);
	public Vector3 newcenter = new Vector3(0, -0.5f, -0.3f);
	public bool freeze = true;
	public float bumpForce = 10f;
	private Vector3 oldVel = new Vector3();
	public bool stuckToWall = false;
	public bool oneTapMode = true;
	public Transform centerOfMass;
	private float newAngle = 0;
	private bool lerping = false;
	private float currentSpeed = 0;
	private float maxSteerAngle = 30;
	private bool clickHappening = false;
	private string CONTROL_MODE_ONE_TAP = "CONTROL_MODE_ONE_TAP ";
	private string CONTROL_MODE_LONG_TAP= "CONTROL_MODE_LONG_TAP ";
	private float steerSmooth = 0.5f;
	private float steerThreshold = 1f;
	private bool rising = true;
	public float steerTime = 100f;
	public float incrementSteer = 10f;
	public float maxSpeed = 30f;
	public float turn = 10f;
	private Vector3 startPos;
	private Quaternion startRot;

	private double power = 0;
	private double steer = 0;
	public double enginePower = 20;
	public double steerIntensity = 1;
	public string controlMode;

	private GameObject frontWheel1;
	private GameObject frontWheel2;

	// Use this for initialization
	void Start () {
		freeze = true;
		// Whatever the Inspector holds is overwritten here, so the car always starts in the
		// held-click mode; FixedUpdate picks its branch by comparing controlMode with the two mode
		// strings.
		controlMode = CONTROL_MODE_LONG_TAP;
		newAngle = (float)steer;
		// The center of mass comes from newcenter, in the body's local space.
		rigidbody.centerOfMass = newcenter;
		startPos = transform.position;
		startRot = transform.rotation;
		// The coroutine sets freeze to false once the wait ends.
		StartCoroutine(waitSecondsAndInvertFreeze(1));
	}

	/// <summary>
	/// Unfreezes the car, even when several calls are pending. It also clears the brake torque that
	/// Respawn applies and hands the body back to physics.
	/// </summary>
	IEnumerator waitSecondsAndInvertFreeze(int i)
	{
		Debug.Log("before wait");
		
		// With i = 1 the release happens one second of scaled game time after the call.
		yield return new WaitForSeconds(i);

		WheelCollider wheel_rear_0 = getRearWheelColliders(0);
		WheelCollider wheel_rear_1 = getRearWheelColliders(1);
		wheel_rear_0.brakeTorque = 0;
		wheel_rear_1.brakeTorque = 0;
		rigidbody.isKinematic = false;
		freeze = false;
	}
	
	void OnGUI(){
				GUI.color = Color.black;
				// Shows only the world-space z component of velocity, not the speed, so it reads
				// negative when moving toward -z and near zero when moving sideways.
				GUI.Label(new Rect(0, 0, 300, 300), "Velocity: " + rigidbody.velocity.z);
	}

	void OnCollisionEnter(Collision collision)
	{
		Debug.Log ("Collision happened: between " + collision.gameObject.name + " and " + gameObject.name);

		if (collision.gameObject.tag == "wall") {
			stuckToWall = true;
				Debug.Log("Translation happened, turn: " + turn);
			// The impulse acts at the first contact point rather than the body's center, so
			// besides pushing it can also spin the car; its size is bumpForce, 10 by default.
			rigidbody.AddForceAtPosition(collision.contacts[0].normal * bumpForce, collision.contacts[0].point, ForceMode.Impulse);

			
			Debug.DrawLine(collision.contacts[0].point,collision.contacts[0].point + collision.contacts[0].normal*bumpForce/100, Color.red,1000f,false);
			Debug.Log ("normal x: " + collision.contacts[0].normal.x + " normal y: " + collision.contacts[0].normal.y + " normal z: " + collision.contacts[0].normal.z);
			Debug.Log ("normalized x: " + collision.contacts[0].normal.normalized.x + " normalized y: " + collision.contacts[0].normal.normalized.y + " normalized z: " + collision.contacts[0].normal.normalized.z);
		}
	}

	void OnCollisionStay(Collision collisionInfo) {
		if (collisionInfo.gameObject.tag == "wall") {
			// The contact point is moved into the car's local space, where positive x is the car's
			// right side.
			if ( transform.InverseTransformPoint(collisionInfo.contacts[0].point).x > 0 ) 
			{
				Debug.Log ("The object is to the right");
				Debug.Log ("Collision stay steer: " + steer);
				// The limit is checked before adding, so steer can pass 90 by up to one step: from
				// 85 with incrementSteer 10 it ends at 95 and then stops growing. This runs on
				// every physics step the contact lasts.
				if(steer < 90) {
					steer = steer + incrementSteer;
				}
			}
			else
			{
				Debug.Log ("The object is to the left");
				Debug.Log ("Collision stay steer: " + steer);
				if(steer > -90) {
					steer = steer - incrementSteer;
				}
			}
		}
		
	}
	void OnCollisionExit(Collision collision){
		if (collision.gameObject.tag == "wall") {
			Debug.Log ("Collision exit");
			// Clearing stuckToWall hands steering back to click input in FixedUpdate.
			steer = 0;
			stuckToWall = false;
		}
	}

	/// <summary>
	/// Puts the car back at the pose saved in Start with zero velocity, makes the body kinematic,
	/// locks the rear wheels with infinite brake torque and centers the front wheels, so nothing
	/// moves during the one-second freeze.
	/// </summary>
	void Respawn() {
		freeze = true;
		power = 0;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
		transform.position = startPos;
		transform.rotation = startRot;
		WheelCollider wheel_rear_0 = getRearWheelColliders(0);
		WheelCollider wheel_rear_1 = getRearWheelColliders(1);
		wheel_rear_0.brakeTorque = Mathf.Infinity;
		wheel_rear_1.brakeTorque = Mathf.Infinity;
		wheel_rear_0.motorTorque = 0;
		wheel_rear_1.motorTorque = 0;
		
		WheelCollider wheel_front_0 = getFrontWheelColliders(0);
		WheelCollider wheel_front_1 = getFrontWheelColliders(1);
		wheel_front_0.steerAngle = 0;
		wheel_front_1.steerAngle = 0;
		steer = 0;
		// Cleared so that a button held before the respawn does not keep steering afterwards.
		clickHappening = false;
		
		StartCoroutine(waitSecondsAndInvertFreeze(1));
	}

	/// <summary>
	/// Same reset as Respawn, but the car is placed at the given transform, which must not be null.
	/// </summary>
	void RespawnAtPosition(Transform trans) {
		freeze = true;
		power = 0;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
		transform.position = trans.position;
		transform.rotation = trans.rotation;
		WheelCollider wheel_rear_0 = getRearWheelColliders(0);
		WheelCollider wheel_rear_1 = getRearWheelColliders(1);
		wheel_rear_0.brakeTorque = Mathf.Infinity;
		wheel_rear_1.brakeTorque = Mathf.Infinity;
		wheel_rear_0.motorTorque = 0;
		wheel_rear_1.motorTorque = 0;
		
		WheelCollider wheel_front_0 = getFrontWheelColliders(0);
		WheelCollider wheel_front_1 = getFrontWheelColliders(1);
		wheel_front_0.steerAngle = 0;
		wheel_front_1.steerAngle = 0;
		steer = 0;
		clickHappening = false;
		
		StartCoroutine(waitSecondsAndInvertFreeze(1));
	}

	void FixedUpdate () {
		oldVel = rigidbody.velocity;
		Debug.Log ("velocity: " + rigidbody.velocity);

		WheelCollider wheel_front_0 = getFrontWheelColliders(0);
		WheelCollider wheel_front_1 = getFrontWheelColliders(1);
		WheelCollider wheel_rear_0 = getRearWheelColliders(0);
		WheelCollider wheel_rear_1 = getRearWheelColliders(1);

		if (!freeze) {	
			power = 0.1;
			power = power * 0.5f;
			// In FixedUpdate, Time.deltaTime returns the fixed step. With enginePower 20 and a
			// 0.02 s step, power is 20 × 0.02 × 100 = 40, and this last value is what reaches the
			// wheels.
			power = enginePower * Time.deltaTime * 100.0f;
				
			wheel_front_0 = getFrontWheelColliders(0);
			wheel_front_1 = getFrontWheelColliders(1);
			wheel_rear_0 = getRearWheelColliders(0);
			wheel_rear_1 = getRearWheelColliders(1);

			// Each new press starts its own SteerCoroutine, which drives steer over steerTime
			// seconds.
			if(controlMode.Equals(CONTROL_MODE_ONE_TAP))
			{
				if( checkTouchOld() ) 
				{
					StartCoroutine(SteerCoroutine(steerTime));
				}
			}
			else if(controlMode.Equals(CONTROL_MODE_LONG_TAP))
			{
				checkMouseButtonState();
				// While touching a wall, the steer built up by OnCollisionStay is kept. Otherwise
				// holding the button steers at incrementSteer degrees and releasing returns to 0.
				if(!stuckToWall){
					if(clickHappening)
					{
						steer = incrementSteer;
					}
					else
					{
						steer = 0;
					}
				}
			}
			
			wheel_front_0.steerAngle = (float)steer;
			wheel_front_1.steerAngle = (float)steer;

			currentSpeed = rigidbody.velocity.magnitude;


			// At or above maxSpeed (30 by default) torque is cut, not reversed, so the car coasts
			// until it drops under the limit and is then driven again; magnitude includes vertical
			// motion.
			if (currentSpeed < maxSpeed) {
				wheel_rear_0.motorTorque = (float)power;
				wheel_rear_1.motorTorque = (float)power;
			} else {
				wheel_rear_0.motorTorque = 0;
				wheel_rear_1.motorTorque = 0;
			}
		}
	}

	/// <summary>
	/// Down and Up are each true only in the frame the button changes, so clickHappening holds the
	/// state in between. Down is checked last, so a press and release in the same frame leaves it
	/// true.
	/// </summary>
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
		// Only the first touch is read, and any phase other than Ended or Canceled counts as held.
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

	void Steering()
	{
		Debug.Log ("newAngle: " + newAngle);
		if(checkTouchOld()) 
		{
			newAngle = maxSteerAngle;
			lerping = true;
		}
		
		if(lerping)
		{
			// Each call moves steer a fraction steerSmooth × deltaTime of the remaining gap toward
			// newAngle: with 0.5 and a 0.02 s step that is 1% per call.
			steer = Mathf.Lerp((float)steer, newAngle, steerSmooth * Time.deltaTime);

			if(rising && steer >= newAngle - steerThreshold)
			{
				Debug.Log("fordulopont 1 steer: " + steer + " newAngle: " + newAngle);
				newAngle = 0;
				rising = !rising;
			}
			
			if(!rising && steer <= newAngle + steerThreshold)
			{
				Debug.Log("fordulopont 2 steer: " + steer + " newAngle: " + newAngle);
				rising = !rising;
				steer = 0;
				lerping = false;
			}
		}
	}

	/// <summary>
	/// The rising half lerps steer from 0 to maxSteerAngle over time/2 seconds. With steerTime 100
	/// that takes 50 s, and steer is 15 after 25 s. The falling half loops for up to time seconds,
	/// but Lerp clamps its factor at 1, so steer is already 0 once time/2 has passed.
	/// </summary>
	IEnumerator SteerCoroutine(float time)
	{
		float startTime = Time.time;
		
		if(rising)
		{
			while (Time.time < startTime + time / 2)
			{
				Debug.Log("rising... " );
				steer = Mathf.Lerp(0, maxSteerAngle, (Time.time - startTime) / (time / 2));

				yield return null;
			}
			
			steer = maxSteerAngle;
			rising = false;
			startTime = Time.time;
		}
		
		if(!rising)
		{
			
			while (Time.time < startTime + time)
			{
				Debug.Log("falling... " );
				steer = Mathf.Lerp(maxSteerAngle, 0, (Time.time - startTime) / (time / 2));

				yield return null;
			}
			steer = 0;
			rising = true;
		}
	}

	/// <summary>
	/// Returns true in the frame the left button goes down or any touch is in its Began phase; the
	/// mouse is checked first.
	/// </summary>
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

	/// <summary>
	/// n indexes a two-element array. The as cast yields null if that wheel has no WheelCollider.
	/// </summary>
	private WheelCollider getFrontWheelColliders(int n) {
		return frontWheels[n].gameObject.GetComponent(typeof(WheelCollider)) as WheelCollider;
	
	}
	
	private WheelCollider getRearWheelColliders(int n) {
		return rearWheels[n].gameObject.GetComponent(typeof(WheelCollider)) as WheelCollider;
		
	}

}
