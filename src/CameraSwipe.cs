/*
 * Lets the player drag a camera sideways between two scene markers, Point1 and Point2, and then
 * glide to one of them. Start finds the markers and the Background object, then snaps to Point1's
 * x. Each unfrozen frame, Update runs SwipeWithTouch, which moves the camera against the finger,
 * damps dragging past a marker and starts an iTween move on release. Update then records speed and
 * sends the x change to Background. SwipeWithMouse holds the same logic for mouse input.
 */
using UnityEngine;

public class CameraSwipe : MonoBehaviour {
	
	Vector3 lastPos;
	
	Vector3 deltaForMouse;
	
	Vector2 deltaForTouch;
	//swipe stuff
	public float smooth;
	public float tresholdSmooth;
	public float speed;
	public float speedSmooth;
	Vector3 lastPosition;
	public Vector3 startPosition;
	
	float shift = 5;
	public float stopSmooth = 0.5f;
	
	float currSmooth;
	
	GameObject point1;
	GameObject point2;
	
	bool freezeMovement;
	
	GameObject Background;
	
	// Use this for initialization
	void Start () {
		freezeMovement = false;
		lastPosition   = transform.position;
		startPosition  = transform.position;
		point1 = GameObject.Find("Point1");
		point2 = GameObject.Find("Point2");
		
		Background = GameObject.Find("Background");
		
		// Only x is taken from Point1; y and z stay as placed.
		transform.position = new Vector3(point1.transform.position.x,transform.position.y,transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		if (!freezeMovement){
			SwipeWithTouch();
			// Speed is the distance moved since the last frame, so it is per frame, not per
			// second.
			speed = (transform.position - lastPosition).magnitude;
			
			float deltaX = transform.position.x - lastPosition.x;
			// Sends the camera's x step to Background's MovePos receivers so the background scroll
			// keeps pace with the swipe.
			Background.SendMessage("MovePos",deltaX);
			
			lastPosition = transform.position;
		}
	}
	
	/**
	 * SendMessage methods
	 */
	void SetFreeze(bool val){
		freezeMovement = val;
	}
	
	void SwipeWithTouch(){
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began && !freezeMovement){
				// A new touch halts running tweens, so a finger can catch the camera mid-glide.
				iTween.Stop();
			}
		}
		
		
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved && !freezeMovement){

				deltaForTouch = Input.GetTouch(0).deltaPosition;
				
				if (deltaForTouch.x > 0){
					if (transform.position.x < point1.transform.position.x){
						float distance = Mathf.Abs(transform.position.x - point1.transform.position.x);
						// Past the marker, the drag gain shrinks with distance: stopSmooth 0.5 and
						// distance 4 give 1/2 = 0.5. Nearer the marker the value rises until it is
						// capped at smooth.
						currSmooth = Mathf.Clamp(1/(stopSmooth*distance),0,smooth);
						
						Debug.Log("distance: "+distance+", ss * dist: "+stopSmooth*distance);
						Debug.Log ("currSmooth: "+currSmooth);
						
						// Translating by minus the finger's delta moves the view opposite the
						// drag, so the content appears to follow the finger.
						transform.Translate(-deltaForTouch.x*currSmooth,0,0 , Space.World);
					}else{
						transform.Translate(-deltaForTouch.x*smooth,0,0 , Space.World);
					}
					
				}else if (deltaForTouch.x < 0){
					// Mirror case: dragging left moves the camera right, and the move is damped
					// once the camera is past Point2.
					if (transform.position.x > point2.transform.position.x){
						float distance = Mathf.Abs(transform.position.x - point2.transform.position.x);
						currSmooth = Mathf.Clamp(1/(stopSmooth*distance),0,smooth);
						
						Debug.Log("distance: "+distance+", ss * dist: "+stopSmooth*distance);
						Debug.Log ("currSmooth: "+currSmooth);
						
						transform.Translate(-deltaForTouch.x*currSmooth,0,0 , Space.World);
					}else{
						transform.Translate(-deltaForTouch.x*smooth,0,0 , Space.World);
					}
					
				}else{
					transform.Translate(-deltaForTouch.x*smooth,0,0 , Space.World);
				}

			}
		}
		
		if (Input.touchCount > 0) {
			    if (Input.GetTouch(0).phase == TouchPhase.Ended){
					float disToP1 = Mathf.Abs(transform.position.x - point1.transform.position.x);
					float disToP2 = Mathf.Abs(transform.position.x - point2.transform.position.x);
					
					Debug.Log("delta X : "+deltaForTouch.x+ " time: "+ Time.deltaTime);
					// A last delta under 5 pixels counts as a slow release, and the camera returns
					// to the nearer marker. A faster flick goes to Point1 when the finger moved
					// right and to Point2 when it moved left.
					if (Mathf.Abs(deltaForTouch.x) < 5.0f){
						if (disToP1 < disToP2){
							// Only x is tweened, with an exponential ease-out, so the glide starts
							// fast and settles slowly.
							iTween.MoveTo(gameObject, iTween.Hash("x" , point1.transform.position.x, "easeType","easeOutExpo"));
						}else{
							iTween.MoveTo(gameObject, iTween.Hash("x" , point2.transform.position.x, "easeType","easeOutExpo"));			
						}
					}else{
						if (deltaForTouch.x > 0){
							iTween.MoveTo(gameObject, iTween.Hash("x" , point1.transform.position.x, "easeType","easeOutExpo"));
						}else{
							iTween.MoveTo(gameObject, iTween.Hash("x" , point2.transform.position.x, "easeType","easeOutExpo"));
						}
					}
			}
		}
	}
	
	void SwipeWithMouse(){
		if(Input.GetMouseButtonDown(0))
	        lastPos = Input.mousePosition;
	    else if(Input.GetMouseButton(0))
	    {
	        // Mouse delta is taken between frames while the button is held, mirroring
	        // Touch.deltaPosition.
	        deltaForMouse     = Input.mousePosition - lastPos;
	        lastPos = Input.mousePosition;

			iTween.Stop();
			
	        // Place your movement code here  
			GameObject point1 = GameObject.Find("Point1");
			if (deltaForMouse.x > 0){
				if (transform.position.x < point1.transform.position.x){
					float distance = Mathf.Abs(transform.position.x - point1.transform.position.x);
					currSmooth = Mathf.Clamp(1/(stopSmooth*distance),0,smooth);
					
					Debug.Log("distance: "+distance+", ss * dist: "+stopSmooth*distance);
					Debug.Log ("currSmooth: "+currSmooth);
					
					transform.Translate(-deltaForMouse.x*currSmooth,0,0 , Space.World);
				}else{
					transform.Translate(-deltaForMouse.x*smooth,0,0 , Space.World);
				}
				
			}else if (deltaForMouse.x < 0){
				if (transform.position.x > point2.transform.position.x){
					float distance = Mathf.Abs(transform.position.x - point2.transform.position.x);
					currSmooth = Mathf.Clamp(1/(stopSmooth*distance),0,smooth);
					
					Debug.Log("distance: "+distance+", ss * dist: "+stopSmooth*distance);
					Debug.Log ("currSmooth: "+currSmooth);
					
					transform.Translate(-deltaForMouse.x*currSmooth,0,0 , Space.World);
				}else{
					transform.Translate(-deltaForMouse.x*smooth,0,0 , Space.World);
				}
				
			}else{
				transform.Translate(-deltaForMouse.x*smooth,0,0 , Space.World);
			}
			
	    }else if (Input.GetMouseButtonUp(0)){
			
			float disToP1 = Mathf.Abs(transform.position.x - point1.transform.position.x);
			float disToP2 = Mathf.Abs(transform.position.x - point2.transform.position.x);
			
			if (Mathf.Abs(deltaForMouse.x) < 5.0f){
				if (disToP1 < disToP2){
					iTween.MoveTo(gameObject, iTween.Hash("x" , point1.transform.position.x, "easeType","easeOutExpo"));
				}else{
					iTween.MoveTo(gameObject, iTween.Hash("x" , point2.transform.position.x, "easeType","easeOutExpo"));			
				}
			}else{
				if (deltaForMouse.x > 0){
					iTween.MoveTo(gameObject, iTween.Hash("x" , point1.transform.position.x, "easeType","easeOutExpo"));
				}else{
					iTween.MoveTo(gameObject, iTween.Hash("x" , point2.transform.position.x, "easeType","easeOutExpo"));
				}
			}
		}
	}
}
