/*
 * Swaps two pairs of colliders and flips the visibility of the object named "underpass" the first
 * time a Player-tagged body enters this trigger, and puts both back on Reset. Start records the
 * starting states that Reset returns to, and the triggered flag limits the swap to once per reset.
 */
using UnityEngine;

public class CheckPointCollider : MonoBehaviour {
	/// <summary>
	/// Enabled state given to the a colliders at start and on Reset; the b colliders always get the
	/// opposite.
	/// </summary>
	public bool initTempCollider_a_State = true;
	public bool triggered;
	public bool underPassEnabled;
	private bool initUnderPassState;

	public Collider tempCollider_a_1;
	public Collider tempCollider_a_2;
	public Collider tempCollider_b_1;
	public Collider tempCollider_b_2;

	// Use this for initialization
	void Start () {
		triggered = false;
		initUnderPassState = underPassEnabled;
		setTempColliderEnabled (initTempCollider_a_State);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player" && !triggered) {
			triggered = true;
			Debug.Log("Underpass Checkpoint reached: " + other.gameObject.name);
			GameObject underPass = GameObject.Find("underpass");
			// Toggles rather than sets, so the result depends on the renderer's current state; the
			// triggered guard keeps it to one toggle per reset.
			underPass.GetComponent<SpriteRenderer>().enabled = !underPass.GetComponent<SpriteRenderer>().enabled;
			Debug.Log("Underpass enabled: " + underPass.GetComponent<SpriteRenderer>().enabled);
			// Derived from the initial state, not the current one, so the colliders land in the
			// inverted layout, e.g. true at start gives a off and b on.
			bool tempToggle = !initTempCollider_a_State;
			setTempColliderEnabled(tempToggle);
		}
	}

	void Reset() {
		triggered = false;
		GameObject underPass = GameObject.Find("underpass");
		underPass.GetComponent<SpriteRenderer>().enabled = initUnderPassState;

		setTempColliderEnabled (initTempCollider_a_State);
	}

	/// <summary>
	/// Null checks let any of the four slots stay unassigned.
	/// </summary>
	private void setTempColliderEnabled(bool value) {
		if(tempCollider_a_1 != null) {
			tempCollider_a_1.enabled = value;
			Debug.Log(tempCollider_a_1.name + " set to: " + value);
		}
		if(tempCollider_a_2 != null) {
			tempCollider_a_2.enabled = value;
			Debug.Log(tempCollider_a_2.name + " set to: " + value);
		}
		if(tempCollider_b_1 != null) {
			tempCollider_b_1.enabled = !value;
			Debug.Log(tempCollider_b_1.name + " set to: " + value);
		}
		if(tempCollider_b_2 != null) {
			tempCollider_b_2.enabled = !value;
			Debug.Log(tempCollider_b_2.name + " set to: " + value);
		}

	}
}
