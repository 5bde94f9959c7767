/*
 * Reports wall contact for one side of a vehicle. Entering or leaving a trigger tagged "wall"
 * sends SetLeftCollision or SetRightCollision to the root object, with true on entry and false on
 * exit. isLeftSide decides which of the two messages is sent.
 */
using UnityEngine;

public class SideCollider : MonoBehaviour {

	public bool isLeftSide = true;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "wall"){
			if(isLeftSide){
				transform.root.gameObject.SendMessage("SetLeftCollision", true);
			}else{
				transform.root.gameObject.SendMessage("SetRightCollision", true);
			}
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "wall"){
			if(isLeftSide){
				transform.root.gameObject.SendMessage("SetLeftCollision", false);
			}else{
				transform.root.gameObject.SendMessage("SetRightCollision", false);
			}
		}
	}
}
