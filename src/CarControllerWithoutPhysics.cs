/*
 * Moves a car by setting its transform directly instead of using forces. Update translates it
 * forward by speed, raises speed each frame and, while a click or touch is held, rotates it about
 * the CenterOfMass object on the z axis. WheelTurn turns the front wheels and mudguards to match
 * and snaps them back to poses saved in Start. A wall hit shows crash effects, shifts the car
 * along the contact normal, zeroes speed and starts BounceOffWall. SlowDown sets gear -1, which
 * brakes speed to zero and then asks the game controller once to show its end menu. Nothing moves
 * until Respawn or SetPause(false) clears pause.
 */
using UnityEngine;
using System.Collections;

public class CarControllerWithoutPhysics : MonoBehaviour {

	private int turn_dir = 0;
	public int gear = 0;
	
	public float offWallSteer = 0;
	public bool bouncingOffWall = false;
	private bool leftCollision = false;
	private bool rightCollision = false;

	public float speed = 0;

	public bool clickHappening = false;
	public float z = 0;

	GameObject AudioController;

	private Vector3 pos;
	private Quaternion rot;
	private bool pause = true;
	private float wheelRot = 0;
	private float wheelAngle = 0;

	private Quaternion wheelLeftRot = new Quaternion();
	private Vector3 wheelLeftPos = new Vector3();

	private Quaternion wheelRightRot = new Quaternion();
	private Vector3 wheelRightPos = new Vector3();

	private Quaternion mudguardlLeftRot = new Quaternion();
	private Vector3 mudguardlLeftPos = new Vector3();
	
	private Quaternion mudguardRightRot = new Quaternion();
	private Vector3 mudguardRightPos = new Vector3();

	private GameObject frontWheelLeft;
	private GameObject frontWheelRight;
	private GameObject mudguardlLeft;
	private GameObject mudguardRight;

	private float fromSpeed = 0;
	private float timePassesSlowDown = 0;

	Transform com;
	GameObject GameControllerObject;
	GameObject crash;
	GameObject boom;

	GameObject wheelTurn1;
	GameObject wheelTurn2;
	
	private bool carStopped = false;

	GameObject frontWheel1;
	GameObject frontWheel2;

	Quaternion initWheelQuaternion1;
	Quaternion initWheelQuaternion2;

	private float initspeed;
	public Vector3 newcenter = new Vector3(0, -0.5f, -0.3f);
	public float bumpForce = 10f;
	public float turnAngle = 20f;
	public bool onDevice = true;
	public float gear_0_speedLimit = 5f;
	public float bounceOffWallTime = 0.3f;
	public float acceleration = 1f;
	public float maxSpeed = 30f;
	public float rotationSmooth = 0.5f;
	public float rotation = 10f;
	public float maxWheelAngle = 20f;

	private int turnDirection = 1;
	public float slowDownTime = 0.2f;
	public float pitchSmooth = 0.1f;

	// Use this for initialization
	void Start () {

		frontWheel1 = GameObject.Find ("front_rim_01");
		frontWheel2 = GameObject.Find ("front_rim_02");
		initspeed = speed;
		pause = true;
		gear = 0;
		pos = gameObject.transform.position;
		rot = gameObject.transform.rotation;
		// GameObject.Find returns null for a missing name, so each named object must exist when
		// Start runs, or the transform reads that follow will throw.
		com = GameObject.Find("CenterOfMass").transform;

		GameControllerObject = GameObject.Find ("GameControllerObject");

		crash = GameObject.Find ("Crash");
		boom = GameObject.Find ("Boom");

		wheelTurn1 = GameObject.Find ("WheelTurn1");
		wheelTurn2 = GameObject.Find ("WheelTurn2");

		frontWheelLeft = GameObject.Find("front_rim_01");
		frontWheelRight = GameObject.Find("front_rim_02");
		
		// These local poses are restored by Respawn, and by WheelTurn once wheelAngle is back at
		// zero.
		wheelLeftRot = frontWheelLeft.transform.localRotation;
		wheelLeftPos = frontWheelLeft.transform.localPosition;
		wheelRightRot = frontWheelRight.transform.localRotation;
		wheelRightPos = frontWheelRight.transform.localPosition;

		mudguardlLeft = GameObject.Find ("polySurface4");
		mudguardRight = GameObject.Find ("polySurface6");
		
		mudguardlLeftRot = mudguardlLeft.transform.localRotation;
		mudguardlLeftPos = mudguardlLeft.transform.localPosition;
		mudguardRightRot = mudguardRight.transform.localRotation;
		mudguardRightPos = mudguardRight.transform.localPosition;
		
		AudioController = GameObject.Find ("AudioController");
		
		// Pitch starts at 0 and follows speed once Update runs unpaused.
		audio.pitch=0;
		audio.Play();
	}

	void Respawn()
	{		
		// Respawn also unpauses, so it is one way to start the car; speed returns to the Inspector
		// value captured in Start.
		pause = false;
		gear = 0;
		gameObject.transform.position = pos;
		gameObject.transform.rotation = rot;
		carStopped = false;
		frontWheelLeft.transform.localRotation = wheelLeftRot;
		frontWheelLeft.transform.localPosition = wheelLeftPos;
		frontWheelRight.transform.localRotation = wheelRightRot;
		frontWheelRight.transform.localPosition = wheelRightPos;
		
		mudguardlLeft.transform.localRotation = mudguardlLeftRot;
		mudguardlLeft.transform.localPosition = mudguardlLeftPos;
		mudguardRight.transform.localRotation = mudguardRightRot;
		mudguardRight.transform.localPosition = mudguardRightPos;
		
		wheelAngle = 0;
		Debug.Log ("speed set to: " + initspeed);
		speed = initspeed;
	}

	void SetPause(bool val)
	{
		System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
		// Frame 1 of the stack trace is the caller of SetPause; its file and line are logged.
		Debug.Log ("SetPause " + val + " called by: " + stackTrace.GetFrame(1).GetFileName() + " at line: " + stackTrace.GetFrame(1).GetFileLineNumber());
		pause = val;
	}

	
	// Update is called once per frame
	void Update ()
	{

		if(!pause)
		{
			 // With pitchSmooth 0.1, a speed of 10 plays at pitch 1.
			 audio.pitch = speed * pitchSmooth;

		if(gear == -1)
		{
			// Lerp clamps its factor at 1, so once timePassesSlowDown reaches slowDownTime (0.2 s
			// by default) newSpeed is exactly 0 and the equality test below can fire. From speed
			// 20, newSpeed is 10 after 0.1 s. The factor is read before being advanced, so the
			// first frame keeps fromSpeed.
			float newSpeed = Mathf.Lerp(fromSpeed, 0, timePassesSlowDown / slowDownTime);
			timePassesSlowDown += Time.deltaTime;

			if(!carStopped)
				speed = newSpeed;

			// carStopped makes the end-menu message go out once; Respawn clears it.
			if(speed == 0 && !carStopped)
			{
				GameControllerObject.SendMessage("ShowEndMenu");
				carStopped = true;
			}
		}

		if(!bouncingOffWall)
		{
			// acceleration is added per frame, not scaled by deltaTime. With acceleration 1 at 60
			// frames per second, speed rises by 60 units per second in gear 0 and 120 in gear 1.
			transform.Translate(Vector3.forward * speed * Time.deltaTime);

			automaticGear();

			if (speed < maxSpeed) 
			{
				// gear -1 matches neither branch, so a car that is slowing down gains no speed.
				if(gear == 0)
				{
					speed += acceleration;
				}
				else if (gear == 1)
				{
					speed += acceleration * 2;
				}
			}
		
			if(onDevice)
			{
				CheckTouchState();
			}	
			else
			{
				checkMouseButtonState();
			}
			
			float rot = 0;
			
			// The turn rate in degrees per second is rotation × speed × rotationSmooth: with 10,
			// 20 and 0.5 that is 100, so faster cars turn harder. Gear -1 leaves rot at 0.
			if(clickHappening)
			{
				switch(gear)
				{
				case 0:
					rot = rotation * speed * rotationSmooth;  
					break;
				case 1:
					rot = rotation * speed * rotationSmooth;  
					break;
				}
				gameObject.transform.RotateAround(com.position, new Vector3 ( 0, 0, 1 ), turnDirection * Time.deltaTime * rot);
			}		
		}
		else
		{
				// offWallSteer is already a per-frame angle step from BounceOffWall, so it is
				// applied without deltaTime. Translation and input are skipped while bouncing.
				gameObject.transform.RotateAround(com.position, new Vector3 ( 0, 0, 1 ), offWallSteer);
		}	
		WheelTurn();
		}

	}

	/// <summary>
	/// Each held frame turns wheels and mudguards by speed + 0.1 degrees around WheelTurn1 and
	/// WheelTurn2 and adds speed to wheelAngle, until it reaches maxWheelAngle. With speed 8 and
	/// limit 20 this runs three frames, ending at 24. On release they turn back each frame until
	/// wheelAngle is not above 0, then snap to their saved poses.
	/// </summary>
	void WheelTurn()
	{
		if(clickHappening)
		{
			if(wheelAngle < maxWheelAngle)
			{
					frontWheelLeft.transform.RotateAround(wheelTurn1.transform.position, new Vector3 ( 0, 0, 1 ), (1 * speed) + 0.1f);
					frontWheelRight.transform.RotateAround(wheelTurn2.transform.position, new Vector3 ( 0, 0, 1 ), (1 * speed) + 0.1f);

					mudguardlLeft.transform.RotateAround(wheelTurn1.transform.position, new Vector3 ( 0, 0, 1 ), (1 * speed) + 0.1f);
					mudguardRight.transform.RotateAround(wheelTurn2.transform.position, new Vector3 ( 0, 0, 1 ), (1 * speed) + 0.1f);
			
					wheelAngle += speed;
			}
			
		}
		else
		{
			if(wheelAngle > 0)
			{
					frontWheelLeft.transform.RotateAround(wheelTurn1.transform.position, new Vector3 ( 0, 0, 1 ), (-1 * speed) + 0.1f);
					frontWheelRight.transform.RotateAround(wheelTurn2.transform.position, new Vector3 ( 0, 0, 1 ), (-1 * speed) + 0.1f);

					mudguardlLeft.transform.RotateAround(wheelTurn1.transform.position, new Vector3 ( 0, 0, 1 ), (-1 * speed) + 0.1f);
					mudguardRight.transform.RotateAround(wheelTurn2.transform.position, new Vector3 ( 0, 0, 1 ), (-1 * speed) + 0.1f);
			
					wheelAngle -= speed;
			}
			else
			{
				frontWheelLeft.transform.localRotation = wheelLeftRot;
				frontWheelLeft.transform.localPosition = wheelLeftPos;
				frontWheelRight.transform.localRotation = wheelRightRot;
				frontWheelRight.transform.localPosition = wheelRightPos;
				
				mudguardlLeft.transform.localRotation = mudguardlLeftRot;
				mudguardlLeft.transform.localPosition = mudguardlLeftPos;
				mudguardRight.transform.localRotation = mudguardRightRot;
				mudguardRight.transform.localPosition = mudguardRightPos;
			}
		}

		// During a bounce this turn-back runs as well, and wheelAngle falls by a fixed 3 per
		// frame.
		if(bouncingOffWall)
		{
			if(wheelAngle > 0)
			{
				frontWheelLeft.transform.RotateAround(wheelTurn1.transform.position, new Vector3 ( 0, 0, 1 ), (-1 * speed) + 0.1f);
				frontWheelRight.transform.RotateAround(wheelTurn2.transform.position, new Vector3 ( 0, 0, 1 ), (-1 * speed) + 0.1f);
				
				mudguardlLeft.transform.RotateAround(wheelTurn1.transform.position, new Vector3 ( 0, 0, 1 ), (-1 * speed) + 0.1f);
				mudguardRight.transform.RotateAround(wheelTurn2.transform.position, new Vector3 ( 0, 0, 1 ), (-1 * speed) + 0.1f);
				
				wheelAngle -= 3;
			}
			else
			{
				frontWheelLeft.transform.localRotation = wheelLeftRot;
				frontWheelLeft.transform.localPosition = wheelLeftPos;
				frontWheelRight.transform.localRotation = wheelRightRot;
				frontWheelRight.transform.localPosition = wheelRightPos;
				
				mudguardlLeft.transform.localRotation = mudguardlLeftRot;
				mudguardlLeft.transform.localPosition = mudguardlLeftPos;
				mudguardRight.transform.localRotation = mudguardRightRot;
				mudguardRight.transform.localPosition = mudguardRightPos;
			}
		}
	}

	/// <summary>
	/// Spreads endAngle over time seconds: each frame, offWallSteer gets dir times the growth of
	/// the lerped angle since the last frame, so the steps add up toward endAngle. With turnAngle
	/// 20 over 0.3 s at 60 fps, each step is about 1.1 degrees. Clearing clickHappening at the end
	/// means that with mouse input, a button held through the bounce does not turn the car again
	/// until it is pressed anew.
	/// </summary>
	IEnumerator BounceOffWall(float time, float endAngle, int dir) {
		
		bouncingOffWall = true;
		
		float lastAngle = 0;
		float startTime = Time.time;
		
		while (Time.time < startTime + time)
		{
			
			float curAngle = Mathf.Lerp(0, endAngle, (Time.time - startTime) / time);
			float diff = curAngle - lastAngle;
			lastAngle = curAngle;
			offWallSteer = dir * diff;
			yield return null;
		}

		bouncingOffWall = false;
		Debug.Log ("BounceOffwall: cilckhappening=false");
		clickHappening = false;
	}

	void FixedUpdate()
	{
	}

	private void automaticGear() {
		// Shifts from 0 to 1 once speed passes gear_0_speedLimit (5 by default). Nothing here
		// shifts back; a wall hit resets gear to 0.
		if (gear == 0 && speed > gear_0_speedLimit) 
		{
			gear++;
		}
	}

	/// <summary>
	/// Update then lerps speed from this captured value to 0 over slowDownTime.
	/// </summary>
	void SlowDown()
	{
			timePassesSlowDown = 0;
			fromSpeed = speed;
			gear = -1;
			Debug.Log ("gear: " + gear );
	}

	void checkMouseButtonState()
	{
		if(Input.GetMouseButtonUp(0))
		{
			Debug.Log("Releases left click. clickHappening = false");
			clickHappening = false;
		}
		if(Input.GetMouseButtonDown(0))
		{
			Debug.Log("Pressed left click.");
			clickHappening = true;
		}
	}

	void SetLeftCollision(bool value)
	{
		leftCollision = value;
	}

	/// <summary>
	/// rightCollision picks the bounce direction in OnCollisionEnter.
	/// </summary>
	void SetRightCollision(bool value)
	{
		rightCollision = value;
	}

	void OnCollisionEnter(Collision collision)
	{
		
		if (collision.gameObject.tag == "wall") {

			GameControllerObject.SendMessage("DisableStar");

			// The effects take the contact's x and y but keep their own z.
			crash.transform.position = new Vector3(collision.contacts[0].point.x,collision.contacts[0].point.y, crash.transform.position.z);
			crash.GetComponent<SpriteRenderer>().enabled = true;
			crash.GetComponent<Animator>().SetBool("explosion", true);
			
			boom.transform.position = new Vector3(collision.contacts[0].point.x,collision.contacts[0].point.y, boom.transform.position.z);
			boom.GetComponent<SpriteRenderer>().enabled = true;
			boom.GetComponent<Animator>().SetBool("explosion", true);
			
			// The push uses the normal's x and y with field z as its z part, so the default 0
			// keeps it in the x-y plane; Translate moves it bumpForce units in world space in one
			// step.
			Vector3 directin = new Vector3(collision.contacts[0].normal.x,collision.contacts[0].normal.y,z);

			int reverse = 1;

			gameObject.transform.Translate(directin * bumpForce * reverse, Space.World);

			AudioController.SendMessage("CrashSound");	
			
			Debug.DrawLine(collision.contacts[0].point,collision.contacts[0].point + collision.contacts[0].normal*10*reverse, Color.green,100f,false);
			
			speed = 0;
			// A car that is already braking keeps gear -1, so its end-menu path continues;
			// otherwise it drops back to first gear.
			if(gear > -1)
			{
				gear = 0;
			}

			// rightCollision true gives dir -1; otherwise dir is +1.
			if(rightCollision)
			{
				turn_dir = -1;	
			}
			else
			{
				turn_dir = 1;
			}

			StartCoroutine(BounceOffWall(bounceOffWallTime, turnAngle, turn_dir));
		}

	}

	void OnCollisionExit(Collision collision){
	}


	
	void CheckTouchState(){
		// Only the first touch is read, and any phase other than Ended or Canceled counts as held.
		// This re-derives clickHappening every frame, unlike the edge-based mouse check.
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

}
