/*
 * Plays race sound effects on request when the saved sound setting is on, and switches the car's
 * engine sound source to match that setting.
 */
using UnityEngine;

public class RaceAudioController : MonoBehaviour {
	
	public AudioClip positiveStarSound;
	public AudioClip crashSound;
	public AudioClip carStartUpSound;
	public AudioClip crowdCheersSound;
	public float fadeTime;
	
	private AudioSource audioSource;
	private float volume;
	private bool soundPlaying;
	
	private CarControllerWithoutPhysics carScript;
	private AudioSource engineSoundSource;
	
	// Use this for initialization
	void Start () {
		// The setting is read once here, so later changes to it are not picked up by the sound
		// methods.
		soundPlaying = GameManager.Manager().GetData().playSound;
		engineSoundSource = GameObject.Find("car_fbx").GetComponent<AudioSource>();	
		engineSoundSource.enabled = soundPlaying;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/**
	 * SendMessage methods
	 */
	void StarPickUpSound(){
		if(soundPlaying){
			// Each clip plays as a one-shot at world origin and full volume; the log line runs
			// whether or not sound is on.
			AudioSource.PlayClipAtPoint(positiveStarSound,Vector3.zero,1.0f);
		}
		Debug.Log("StarSound");
	}
	
	void CrashSound(){
		if (soundPlaying){
			AudioSource.PlayClipAtPoint(crashSound,Vector3.zero,1.0f);	
		}
		Debug.Log("CrashSound");
	}
	
	void CarStartUpSound(){
		if (soundPlaying){
			AudioSource.PlayClipAtPoint(carStartUpSound,Vector3.zero,1.0f);		
		}

		Debug.Log("CarStartUpSound");	
	}
	
	void CrowdCheersSound(){
		if (soundPlaying){
			AudioSource.PlayClipAtPoint(crowdCheersSound,Vector3.zero,1.0f);	
		}

		Debug.Log("crowdCheersSound");
	}	
}
