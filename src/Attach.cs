/*
 * Plank weight that Start joins to its parent's rigidbody with a FixedJoint; each frame its
 * rounded mass is shown in the child "MassText" text mesh.
 */
using UnityEngine;



public class Attach : MonoBehaviour {
	TextMesh textMesh;

	void Start () {
		this.GetComponent<FixedJoint>().connectedBody = this.transform.parent.rigidbody;
		textMesh = transform.FindChild("MassText").gameObject.GetComponent<TextMesh>();
	}
	
	void Update () {
		textMesh.text = Mathf.RoundToInt(this.rigidbody.mass).ToString();
	}
	
	//Add and subtract mass Plank Weight
	void InputOnMouseDown (int button) {
		if (button == 0){
			this.rigidbody.mass++;	
		} else if (button == 1) {
			float mass = this.rigidbody.mass - 1;
			// A right click never sets mass to zero or below; for example, mass 0.5 becomes -0.5
			// and is floored to 0.00001.
			if (mass < 0) mass = 0.00001f;
			this.rigidbody.mass = mass;
		}
	}
}
