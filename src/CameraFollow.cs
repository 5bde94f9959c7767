/*
 * Keeps a 2D orthographic camera over a followed object without showing past a background sprite's
 * edges. Init runs from Awake and from Reset: it sets the camera size, derives x and y limits from
 * the sprite and the screen aspect, and snaps onto the target. Update then runs TrackPlayer unless
 * paused, easing toward the target only once it is past the margins and clamping to the limits.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Vector2 maxXAndY;
	public Vector2 minXAndY;
	bool pause;
	public Transform objectToFollow;
	public float orthoSize;
	public float xMargin = 1f;
	public float yMargin = 1f;
	public float xSmooth = 8f;
	public float ySmooth = 8f;
	public string backgroundName = "level";
	public float pixelsToUnit = 100f;
	
	void Awake()
	{
		Init();
	}
	
	void Init()
	{
		GameObject bg = GameObject.Find(backgroundName);
		
		SpriteRenderer sr      = bg.GetComponent<SpriteRenderer>();
		float backgroundHeight = sr.bounds.size.y;
		float backgroundWidth  = sr.bounds.size.x;
		
		Camera cam = gameObject.GetComponent<Camera>();
		cam.orthographicSize = orthoSize;
		
		Debug.Log("orthographicSize: "+cam.orthographicSize);
		
		float cameraHeight = cam.orthographicSize * 2;
		// Visible width follows the screen aspect; for example, orthoSize 5 on a 1920x1080 screen
		// gives height 10 and width about 17.8.
		float cameraWidth = cameraHeight/Screen.height*Screen.width;
		
		// The limits assume the background is centred at world origin. With that view, a
		// 30-unit-wide sprite gives x from about -6.1 to 6.1.
		minXAndY.y = 0 - backgroundHeight/2 + cam.orthographicSize;
		maxXAndY.y = 0 + backgroundHeight/2 - cam.orthographicSize;
		
		minXAndY.x = 0 - backgroundWidth/2 + cameraWidth/2;
		maxXAndY.x = 0 + backgroundWidth/2 - cameraWidth/2;
		
		Vector3 p = objectToFollow.transform.position;
		transform.position = new Vector3(p.x,p.y,transform.position.z);
		
	}
	
	
	bool CheckXMargin()
	
	{
		
		return Mathf.Abs(transform.position.x - objectToFollow.position.x) > xMargin;
		
	}
	 
	   bool CheckYMargin()
	
	   {
		
		return Mathf.Abs(transform.position.y - objectToFollow.position.y) > yMargin;
		
	}
	 
	   void Update()
	
	   {
		
		if(!pause)
		
			TrackPlayer();
		
	}
	
	void SetPause(bool val){
		pause = val;
	}
	
	void Reset(){
		pause = false;
		Init();
	}
	 
	   void TrackPlayer()
	
	{
		
		float targetX = transform.position.x;
		
		float targetY = transform.position.y;
		
		// With xSmooth 8 at 60 fps the lerp factor is about 0.13, closing about 13% of the gap
		// each frame.
		if(CheckXMargin())
			
			targetX = Mathf.Lerp(transform.position.x, objectToFollow.position.x, xSmooth * Time.deltaTime);
		
		if(CheckYMargin())
			
			targetY = Mathf.Lerp(transform.position.y, objectToFollow.position.y, ySmooth * Time.deltaTime);
		
		targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
		
		targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);
		
		transform.position = new Vector3(targetX, targetY, transform.position.z);
	}
}
