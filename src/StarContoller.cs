/*
 * Controls a collectible star. The first Player trigger while the star is both alive and enabled
 * marks it collected, updates the animator, plays the pickup sound, and sends StarCollected to the
 * game controller. Disable drops the star to groundHeight on z and marks it unreachable. Reset
 * restores both flags, the z recorded in Start, and the renderer, while onAnimationEnd hides the
 * sprite.
 */
using UnityEngine;

public class StarContoller : MonoBehaviour {

	private Animator anim;
	public bool alive = true;
	public bool enabled=true;
	public float groundHeight = 1f;
	private float z;

	private GameObject GameControllerObject;
	private GameObject AudioController;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		// The starting z is kept so Reset can undo Disable's move.
		z = this.gameObject.transform.position.z;
		GameControllerObject = GameObject.Find ("GameControllerObject");
		AudioController = GameObject.Find("AudioController");
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player" && alive && enabled){
			Debug.Log("Star hit");
			// Setting alive false at once stops later triggers from counting the same star again.
			alive = false;
			anim.SetBool("starAlive", alive);
			AudioController.SendMessage("StarPickUpSound");
			GameControllerObject.SendMessage("StarCollected");
		}
	}

	void Disable(){
		enabled = false;
		transform.position = new Vector3(transform.position.x, transform.position.y, groundHeight);
		anim.SetBool("reachable", enabled);
	}

	 void onAnimationEnd(){
		this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
	}

	void Reset(){
		alive = true;
		enabled = true;
		transform.position = new Vector3(transform.position.x, transform.position.y, z);
		anim.SetBool("starAlive", alive);
		anim.SetBool("reachable", enabled);
		this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
	}
}
