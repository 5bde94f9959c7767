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
		// The first call adds the collider and later ones reuse it. It is sized and centred from
		// the label's screen rectangle, turned from pixels into this object's local units.
		BoxCollider2D collider = gameObject.GetComponent<BoxCollider2D>();
		if(collider == null){
			collider = gameObject.AddComponent<BoxCollider2D>();
		}
		Rect textSize = text.GetScreenRect();
		Vector3 center = transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(textSize.center));
		Vector3 corner = transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(new Vector2(textSize.x, textSize.y)));
		collider.center = center;
		Vector2 textSizeV2 = new Vector2((center.x - corner.x)*2, (center.y - corner.y)*2);
		collider.size = textSizeV2;
	}
}
