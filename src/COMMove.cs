using UnityEngine;

public class COMMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void SetCOM(Vector3 com) {
		this.rigidbody.centerOfMass = com;
		SetCollider (com);
	}
	public void SetCollider(Vector3 point) {
		BoxCollider box = collider as BoxCollider;
		box.center = point;
		Vector3 size = box.size;
		// Height is twice the center's y, so a center y of 3 gives size 6 spanning 0 to 6.
		size.y = point.y * 2f;
		box.size = size;
	}
}
