/*
 * Drives a music or sound toggle, chosen by the object's name. Start reads the saved playMusic or
 * playSound value from GameManager data and applies it through SetState. SetState stores the
 * value, sets the animator's "state", fades the music in or out for MusicButton, and saves the
 * data. ToggleState flips the value and then plays a click if sound is on.
 */
using UnityEngine;

public class ToggleButton : MonoBehaviour {

	private GameObject AudioController;
	public AudioClip clickSound;
	private Animator anim;

	public bool baseState = true;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		AudioController = GameObject.Find("AudioController");
		bool musicState = GameManager.Manager().GetData().playMusic;
		bool soundState = GameManager.Manager().GetData().playSound;

		// SetState also saves and sends a fade message, so this happens on every scene start for
		// the music button.
		if(this.name.Equals("MusicButton")){
			SetState(musicState);
		}
		if(this.name.Equals("SoundButton")){
			SetState(soundState);
		}

		AudioSource audio=GetComponent<AudioSource>();

		if(audio == null){
			audio = gameObject.AddComponent<AudioSource>();
			audio.playOnAwake = false;
		}

		try {
			// Resources.Load returns null when nothing is found and the as cast yields null for
			// other types; PlayClickSound checks for null before playing.
			clickSound = Resources.Load("click") as AudioClip;
		} catch (UnityException e) {
			Debug.LogException(e);
		}


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetState(bool state){
		baseState = state;
		anim.SetBool("state", state);
		if(this.name.Equals("MusicButton")){
			GameManager.Manager().GetData().playMusic = baseState;
			if(baseState){
				AudioController.SendMessage("FadeIn");
			}else{
				AudioController.SendMessage("FadeOut");
			}
		}
		if(this.name.Equals("SoundButton")){
			GameManager.Manager().GetData().playSound = baseState;
		}
		GameManager.Manager().Save();

	}

	void ToggleState(){
		SetState(!baseState);
		// The click plays after the state changes, so switching sound off is silent and switching
		// it on is heard.
		PlayClickSound();
	}

	void PlayClickSound(){
		if(GameManager.Manager().GetData().playSound && clickSound!=null){
			audio.PlayOneShot(clickSound, 1);
		}
	}

}
