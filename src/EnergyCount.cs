/*
 * Shows the plank's torque balance as two bars. Each frame it sums x times mass over the objects
 * tagged PlankSpace that were found in Start, keeping left and right apart, and scales each bar's
 * height to its sum. LeftControl toggles both bars.
 */
using UnityEngine;

public class EnergyCount : MonoBehaviour {
	
	GameObject[] attachPoints;
	public GameObject barLeft;
	public GameObject barRight;
	float energyLeft;
	float energyRight;
	private bool visible = true;

	//*** Can be changed ***
	float height;
	float factor;
	//**********************
	
	
	// Use this for initialization
	void Start () {
		attachPoints = GameObject.FindGameObjectsWithTag("PlankSpace");
		height = 15;
		factor = 0.05f;
	}
	
	// Update is called once per frame
	void Update () {
		energyLeft = 0;
		energyRight = 0;
		foreach (GameObject point in attachPoints){
			float posx = point.transform.position.x;
			float mass = point.rigidbody.mass;
			if (posx < 0){
				// Left points have negative x, so subtracting keeps the left total positive; x =
				// -20 with mass 3 adds 60.
				energyLeft -= posx * mass;
			}
			else {
				energyRight += posx * mass; 
			}
		}
		barLeft.transform.localScale = new Vector3(15, energyLeft * factor, 15);
		barRight.transform.localScale = new Vector3(15, energyRight * factor, 15);
		// After scaling, each bar is shifted so that its collider bottom sits at y = height, and
		// both bars grow upward from one base.
		float change = height - barLeft.collider.bounds.min.y;
		barLeft.transform.position  += new Vector3(0, change, 0);
		change = height - barRight.collider.bounds.min.y;
		barRight.transform.position  += new Vector3(0, change, 0);
		if (visible) {
			barLeft.renderer.enabled = true;
			barRight.renderer.enabled = true;
		}
		else {
			barLeft.renderer.enabled = false;
			barRight.renderer.enabled = false;
		}
		if (Input.GetKeyDown(KeyCode.LeftControl)){
			if (visible) visible = false;
			else visible = true;
		}
	}
	
	


	
}
