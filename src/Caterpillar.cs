using UnityEngine;

public class Caterpillar : MonoBehaviour {

	private Vector2 mouse_pos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Camera.main != null) {
			// Follows the mouse in x and y but keeps its own depth.
			mouse_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(mouse_pos.x, mouse_pos.y, this.transform.position.z);
		}
	}

}
