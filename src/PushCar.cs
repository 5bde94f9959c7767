using UnityEngine;

/// <summary>
/// Holds tuning values only; no behaviour is defined here.
/// </summary>
public class PushCar : MonoBehaviour {

	public float bumpForce = 10.0f;
	public float turnAngle = 20.0f;

	public float z;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
