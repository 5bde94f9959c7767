using UnityEngine;

public class CrashScript : MonoBehaviour {
	Animator anim;

	// Use this for initialization
	void Start () {
		// The sprite starts hidden. Ending the animation and Reset both hide it again and clear
		// "explosion".
		GetComponent<SpriteRenderer>().enabled = false;
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void onAnimationEnd() {
		GetComponent<SpriteRenderer>().enabled = false;
		anim.SetBool("explosion", false);
	}

	void Reset() {
		anim.SetBool("explosion", false);
		GetComponent<SpriteRenderer>().enabled = false;
	}

	void Explode() {
	}
}
