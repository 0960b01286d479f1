/*
 * Moves this object vertically with the mouse and swaps which tool is visible: above y = 0 the
 * water can mesh shows, and below it the scissors show.
 */
using UnityEngine;

public class MouseMeshBehavior: MonoBehaviour {
	
	/// <summary>
	/// Holds which swap comes next, so each mesh toggle runs once per crossing of y = 0 rather than
	/// every frame.
	/// </summary>
	bool showWaterCan;
	Vector3 mouse_pos;
	
	// Use this for initialization
	void Start () {
		showWaterCan = true;
	}
	
	// Update is called once per frame
	void Update () {
		//scissors and watercan
		
		if(showWaterCan == true)
			if(transform.position.y > 0f){
				transform.FindChild("watercan").FindChild("watercan").renderer.enabled = true; 
				transform.FindChild("scissors").transform.renderer.enabled = false;
				showWaterCan = false;
			}
		
		if(showWaterCan == false)
			if(transform.position.y < 0f)
			{
				transform.FindChild("watercan").FindChild("watercan").renderer.enabled = false; 
				transform.FindChild("scissors").transform.renderer.enabled = true;	
				showWaterCan = true;
			}
		
		mouse_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(transform.position.x, mouse_pos.y, transform.position.z);
	}
}
