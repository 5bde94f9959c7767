/*
 * Handles a menu button press by playing a click sound if sound is enabled, shrinking the object
 * with iTween, and telling AudioController to fade out. When the shrink finishes, it loads
 * levelName asynchronously. It also drives a rate-the-app prompt: ButtonPress sets GameManager's
 * showFBMessage on certain game-start counts, and Update consumes that flag to open the message
 * window. Start hides the GUIMessage and text objects right after finding them, so both must be
 * active in the scene when it runs.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]

public class ScaleOnClick : MonoBehaviour {
	public string levelName;
	private GameObject AudioController, Frame, GUIMessage, msg, RateMsg;
	private bool  rateShown;
	private Vector3 initScale;
	public float time;
	public AudioClip clickSound;
	
	/// <summary>
	/// Any AudioSource added here has playOnAwake off, so it stays silent until PlayClickSound uses
	/// it.
	/// </summary>
	void Awake(){
		
		AudioSource audio=GetComponent<AudioSource>();
		
		if(audio == null){
			audio = gameObject.AddComponent<AudioSource>();
			audio.playOnAwake = false;
		}
		
	}
	
	
	// Use this for initialization
	void Start () {
		initScale = transform.localScale;
		AudioController = GameObject.Find("AudioController");
		GUIMessage = GameObject.Find("GUIMessage");
		// GameObject.Find only returns active objects, so GUIMessage is found before it is hidden;
		// Frame is then reached through its transform.
		GUIMessage.SetActive(false);
		Frame = GUIMessage.transform.Find("Frame").gameObject;
		msg = GameObject.Find("GUI Text");
		msg.SetActive(false);
		RateMsg = GameObject.Find("RateMsg");
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.Manager().showFBMessage){
			// Clearing the flag before showing the window makes it open once each time the flag is
			// raised.
			GameManager.Manager().showFBMessage = false;
			ShowRateWindow();
		}
	}
	
	void PlayClickSound(){
		if(GameManager.Manager().GetData().playSound && clickSound!=null){
			audio.PlayOneShot(clickSound, 1);
		}
	}
	
	void ButtonPress(){
		PlayClickSound();
		int gameStartNr = GameManager.Manager().GetData().gameStartCount;
		// Only start counts 2 and 10 raise the prompt; any other count clears the flag.
		if(gameStartNr == 2){
			GameManager.Manager().showFBMessage = true;
		}else if(gameStartNr == 10){
			GameManager.Manager().showFBMessage = true;
		}else{
			GameManager.Manager().showFBMessage = false;
		}
		Debug.Log("ButtonPressed");

		// Shrinks to 75% of the starting scale over `time` seconds, and AnimEnd runs when the
		// tween completes.
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", initScale.x*0.75, "y", initScale.y*0.75, "z", initScale.z*0.75, "easeType", "easeOutExpo", "oncomplete","AnimEnd", "time",time));
		AudioController.SendMessage("FadeOut");

	}
	
	void ShowRateWindow(){		
		GUIMessage.SetActive(true);
		msg.SetActive(true);
		msg.GetComponent<GUIText>().text = "Having fun with U-turn?\nClick here to rate the app!";
		RateMsg.SendMessage("StartPopUp");
		// Centres the window on the main camera while keeping its own z.
		GUIMessage.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, GUIMessage.transform.position.z);
		// GUIText is positioned in viewport coordinates, so Frame's world position is converted
		// before the text is moved onto it.
		Vector3 vpPos = Camera.main.WorldToViewportPoint(Frame.transform.position);
		msg.transform.position = vpPos;
	}
	
	
	void updateValue(float val){
		Debug.Log("value: " + val);
		transform.localScale = new Vector3(val, val, val);
	}
	
	void AnimEnd(){
		iTween.Destructor();
		// The level load starts before the grow-back tween is queued.
		Application.LoadLevelAsync(levelName);
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", initScale.x*1.25, "y", initScale.y*1.25, "z", initScale.z*1.25, "easeType", "easeInExpo","time", time));
		
	}
}
