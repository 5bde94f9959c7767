/*
 * Animates a GUI message object and a GUIText font size for pop-up and message-swap effects,
 * started by StartPopUp, StartTextScaleUp and ChangeMessage. Coroutines compute curScale and
 * curFontSize over time seconds. Update copies these values to the object and the text only while
 * scaling is true. Clearing scaling, as StopPopUp does, ends each running loop at its next frame.
 */
using UnityEngine;
using System.Collections;

public class PopUpAnim : MonoBehaviour {
	
	Vector3 initScale;
	Vector3 halfScale;
	Vector3 curScale;
	
	public float time;
	
	int smallFontSize;
	int bigFontSize;
	int curFontSize;
	
	GUIText MsgGUIText;
	GameObject GUIMessage;
	
	//same for distance text
	GUIText MsgGUIText2;
	GameObject GUIMessage2;
	
	
	bool scaling;
	
	public string TextObjectName;
	
	GameObject Msg;
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	public Vector3 GetInitScale(){
		return initScale;
	}
	
	public int GetInitFontSize(){
		return smallFontSize;
	}
	
	void Awake(){
		MsgGUIText = GameObject.Find(TextObjectName).GetComponent<GUIText>();
		GUIMessage = GameObject.Find("GUIMessage");
		
		// Full scale and font size are read before initSize shrinks them, so this order sets the
		// targets the animations grow back to.
		initScale = GUIMessage.transform.localScale;
		bigFontSize = MsgGUIText.fontSize;
		
		try {
			Msg = GameObject.Find("GUI Text"); 	
		}
		catch (UnityException e){
	      Debug.LogException(e);
	    }
		
		initSize();
	}
	
	void initSize(){
		halfScale = new Vector3(0.5f*initScale.x,0.5f*initScale.y,0.5f*initScale.z);
		curScale  = initScale;
		Debug.Log("initscale: "+initScale);
		GUIMessage.transform.localScale = halfScale;
		
		// The small state is half scale and font size 5, which is where PoppingUp starts.
		smallFontSize = 5;
		curFontSize  = smallFontSize;
		
		MsgGUIText.fontSize = curFontSize;
	}
	
	
	// Update is called once per frame
	void Update () {
		if (scaling){
			GUIMessage.transform.localScale = curScale;
			MsgGUIText.fontSize = curFontSize;
		}
	}
	
	void StartPopUp(){
		Debug.Log("StartPopUp called ");
		scaling = true;
		StartCoroutine(PoppingUp(time));
	}
	
	
	void StopPopUp(){
		Debug.Log("StopPopUp called ");
		scaling = false;
		initSize();
	}
	
	void StartTextScaleUp(){
		Debug.Log("StartTextScaleUp");
		scaling = true;
		StartCoroutine(TextScaleUp(time));
	}
	
	void ChangeMessage(string msg){
		Debug.Log("StartTextScaleDown ");
		scaling = true;
		StartCoroutine(TextScaleDown(time,msg));
	}
	
	IEnumerator TextScaleDown(float _time,string msg) {
		float startTime = Time.time;
		while (Time.time < startTime + _time && scaling){
			// The font shrinks from bigFontSize toward 1. If scaling is cleared early, the text is
			// still swapped and TextScaleUp starts but exits at once.
			curFontSize = (int)Mathf.Lerp(bigFontSize,1f,(Time.time-startTime)/_time); 
			yield return null;
		} 
		MsgGUIText.enabled = false;
		MsgGUIText.text = msg;
		StartCoroutine(TextScaleUp(_time));
	}
	
	
	
	IEnumerator TextScaleUp(float _time) {
		MsgGUIText.enabled = true;
		float startTime = Time.time;
		while (Time.time < startTime + _time && scaling){
			curFontSize = (int)Mathf.Lerp(1f,bigFontSize,(Time.time-startTime)/_time); 
			yield return null;
		} 
		scaling = false;
		
	}
	
	
	
	
	IEnumerator PoppingUp(float time) {
	    float startTime = Time.time;
	    while (Time.time < startTime + time && scaling){
			curScale     = Vector3.Lerp(halfScale,initScale,(Time.time-startTime)/ time);
			// With time 0.5 and bigFontSize 40, the font at 0.25 s is (int)22.5 = 22.
			curFontSize = (int)Mathf.Lerp(smallFontSize,bigFontSize,(Time.time-startTime)/time);
			yield return null;
		} 
		scaling = false;
  	}
	
}
