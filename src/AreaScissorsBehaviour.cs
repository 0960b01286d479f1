/*
 * Trigger volume that swaps the look of any collider tagged "water can": entering hides its
 * "watercan" child and shows its "scissors" child, and leaving reverses both.
 */
using UnityEngine;

public class AreaScissorsBehaviour : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		print (name + " colisiona con " + col.tag);
		if(col.tag.Equals("water can")){
			col.transform.FindChild("watercan").renderer.enabled = false;
			col.transform.FindChild("scissors").renderer.enabled = true;
		}
		
	}
	
	void OnTriggerExit(Collider col){
		print (name + " colisiona con " + col.tag);
		if(col.tag.Equals("water can")){
			col.transform.FindChild("watercan").renderer.enabled = true;
			col.transform.FindChild("scissors").renderer.enabled = false;
		}
		
	}
}
