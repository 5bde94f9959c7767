using UnityEngine;

/// <summary>
/// Scrolls the background texture horizontally by pos_x scaled by smooth; speed is not used for
/// movement.
/// </summary>
public class BackgroundScrolling : MonoBehaviour {
	
	public float speed;
	public float smooth;
	public float pos_x;

	// Use this for initialization
	void Start () {
		speed = 0;
		pos_x = transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The offset is position times smooth; with smooth 0.1, moving 5 units shifts the texture
		// by 0.5.
		renderer.material.mainTextureOffset = new Vector2(pos_x*smooth,0);
		
	}
	
	public void SetSpeed(float sp){
		speed = speed + sp;
	}
	
	/// <summary>
	/// Called by CameraSwipe with each frame's camera x change.
	/// </summary>
	public void MovePos(float x){
		pos_x = pos_x + x;
	}
	
}
