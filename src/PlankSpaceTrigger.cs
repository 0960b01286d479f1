/*
 * Passes this transform to any entering Bug through setPosition.
 */
using UnityEngine;

public class PlankSpaceTrigger : MonoBehaviour {
	public void OnTriggerEnter(Collider col){
		if(col.transform.CompareTag("Bug")){
			col.transform.GetComponent<BugBehavior>().setPosition(transform);
		}
	}
}
