/*
 * Drives one level button in the level-select menu. At Start it reads the level's LevelData from
 * GameManager, shows the button as unlocked or locked, and sets up to three star animators.
 * SelectLevel, sent by MenuController on a tap, plays a click and loads the scene asynchronously
 * only if the level is unlocked.
 */
using UnityEngine;
using System.Xml.Serialization;

public class LevelLoader : MonoBehaviour {

	public string levelName;
	Vector3 initScale;
	public float time;
	public GameObject firstStar;
	public GameObject secondStar;
	public GameObject thirdStar;
	public AudioClip clickSound;
	public bool isEnabled;

	// Use this for initialization
	void Start () {
		initScale = transform.localScale;
		//Component 'AudioSource' is missing from 'YourGameObject' To use audio you need an audio source on a game object with an audio listener attached.
		AudioSource audio = GetComponent<AudioSource>();
		// Adds an AudioSource when none is present, with playOnAwake off so it stays silent until
		// PlayClickSound.
		if(audio == null){
			audio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
					
			audio.playOnAwake = false;
		}
		// Replaces any clip set in the inspector with the click clip from Resources.
		clickSound = Resources.Load("click") as AudioClip;
		
		LevelData level = GameManager.Manager().GetLevelData(levelName);
		if(level.unlocked){
			Enable();
		}else{
			Disable();
		}
		// The first count star animators get alive set to true and the rest false; for example, 2
		// sets the first and second. Counts outside 0 to 3 leave all three unchanged.
		ActivateStar(level.stars);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void SelectLevel(){
		PlayClickSound();
		
		Debug.Log("SelectLevel pressed");
		if(GameManager.Manager().GetLevelData(levelName).unlocked)
		Application.LoadLevelAsync(levelName);
	}

	void PlayClickSound(){
		// The click plays only when sound is enabled in the player data.
		if(GameManager.Manager().GetData().playSound){
			Debug.Log("c_Sound1");
			audio.PlayOneShot(clickSound, 1.0F);
		}
	}

	void ActivateStar(int count){
		switch(count){
			case 0:
			firstStar.GetComponent<Animator>().SetBool("alive", false);
			secondStar.GetComponent<Animator>().SetBool("alive", false);
			thirdStar.GetComponent<Animator>().SetBool("alive", false);
			break;
			case 1:
			firstStar.GetComponent<Animator>().SetBool("alive", true);
			secondStar.GetComponent<Animator>().SetBool("alive", false);
			thirdStar.GetComponent<Animator>().SetBool("alive", false);
			break;
			case 2:
			firstStar.GetComponent<Animator>().SetBool("alive", true);
			secondStar.GetComponent<Animator>().SetBool("alive", true);
			thirdStar.GetComponent<Animator>().SetBool("alive", false);
			break;
			case 3:
			firstStar.GetComponent<Animator>().SetBool("alive", true);
			secondStar.GetComponent<Animator>().SetBool("alive", true);
			thirdStar.GetComponent<Animator>().SetBool("alive", true);
			break;
		}
	}

	void Enable(){
		isEnabled = true;
		// Only direct children are checked: the Lock child is hidden and children whose names
		// contain StarScore are shown. Disable does the reverse and tints the button grey at 120.
		transform.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		foreach(Transform tr in transform){
			if(tr.name == "Lock"){
				tr.GetComponent<SpriteRenderer>().enabled = false;
			}else if(tr.name.Contains("StarScore")){
				tr.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}

	void Disable(){
		isEnabled = false;
		transform.GetComponent<SpriteRenderer>().color = new Color32(120,120,120,255);
		foreach(Transform tr in transform){
			if(tr.name == "Lock"){
				tr.GetComponent<SpriteRenderer>().enabled = true;
			}else if(tr.name.Contains("StarScore")){
				tr.GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}
	
}
