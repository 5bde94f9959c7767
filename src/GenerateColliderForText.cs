using UnityEngine;

public class GenerateColliderForText : MonoBehaviour {

	GUIText text;

	void Start() {
		text = GameObject.Find("GUI Text").GetComponent<GUIText>();
	}

	void Update () {
	}

	void GenerateCollider() {
		Debug.Log("Generate Collider called");
		// Each call adds another collider, sized and centred from the label's screen rectangle in
		// pixels.
		BoxCollider2D collider = gameObject.AddComponent<BoxCollider2D>();
		Rect textSize = text.GetScreenRect();
		collider.center = textSize.center;
		Vector2 textSizeV2 = new Vector2(textSize.width, textSize.height);
		collider.size = textSizeV2;
	}
}
