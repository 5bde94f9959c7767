/*
 * Moves this object along x from the CloudStartPoint marker to the CloudEndPoint marker with
 * iTween, and loops by snapping back to the start x whenever a tween completes.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour {

	private GameObject point1;
	private GameObject point2;
	public int animtime = 5000;

	// Use this for initialization
	void Start () {
		point1 = GameObject.Find("CloudStartPoint");
		point2 = GameObject.Find("CloudEndPoint");
	}
	
	// Update is called once per frame
	void Update () {
		iTween.MoveTo(gameObject, iTween.Hash("x", point2.transform.position.x,
		                                      "oncomplete", "ResetPos",
		                                      "time", animtime, "easetype", "linear"));
	
	}

	void ResetPos() {
		// Only x is reset; y and z are kept, so the cloud stays at its own height.
		transform.position = new Vector3(point1.transform.position.x, transform.position.y, transform.position.z);
		iTween.MoveTo(gameObject, iTween.Hash("x", point2.transform.position.x,
		                                      "oncomplete", "ResetPos", "time", animtime));
	}
}
