/*
 * Runs the race countdown: its methods are called by name to play the two countdown clips, and
 * AnimEnd hides the sprite, puts the Animator in idle and sends StartRace to GameControllerObject.
 */
using UnityEngine;
/// <summary>
/// Guarantees the AudioSource that the audio property plays the clips through.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class CountDownController : MonoBehaviour {
	private GameObject GameController;
	private Animator animator;
	private bool showAnim = true;

	public AudioClip sound0;
	public AudioClip sound1;
	private GameObject AudioControllerObject;

	// Use this for initialization
	void Start () {
		AudioControllerObject = GameObject.Find ("AudioController");
		GameController = GameObject.Find("GameControllerObject");
		animator = transform.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void AnimEnd() {
		GetComponent<SpriteRenderer>().enabled = false;
		animator.SetBool("idle", true);
		// Clearing this silences any later sound calls, so the clips play only during the
		// countdown.
		showAnim = false;
		GameController.SendMessage("StartRace");
	}

	void PlayCountDownSound0() {
		if(GameManager.Manager().GetData().playSound && showAnim) {
			audio.PlayOneShot(sound0, 1F);
		}
	}

	void PlayCountDownSound1() {
		if(GameManager.Manager().GetData().playSound && showAnim) {
			audio.PlayOneShot(sound1, 1F);
		}
	}
}
