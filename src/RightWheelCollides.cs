using UnityEngine;

/// <summary>
/// Defines no behaviour; attaching it has no effect.
/// </summary>
public class RightWheelCollides : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
