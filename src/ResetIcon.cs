/*
 * A click resets the current level: the character through ResetJack, and the root and every branch
 * stalk through ResetStalk, with branches scaled to zero. After one second it hides the icon and
 * re-enables the water can. DisableResetIcon hides the icon and allows branch changes again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResetIcon : MonoBehaviour {
	
	private Controller ctrl;
  	private GameObject Jack;
   	private GameObject WaterCan;
    
  	void Start () {
		ctrl = GameObject.Find("Controller").GetComponent<Controller>();
        Jack = GameObject.Find("Jack_Animations");
        WaterCan = GameObject.Find("Water Can");
        DisableResetIcon();
	}
	
	void Update () {
		
	}
	
	IEnumerator InputOnMouseDown (){
		Debug.Log("reset");
		Jack.GetComponent<JackClimb>().ResetJack();
		Transform Root = ctrl.Levels[ctrl.curLevelNum -1].transform.FindChild("Root");
		Root.GetComponent<Grow>().ResetStalk();
		foreach(Transform branch in Root.FindChild("Branches")){
			branch.GetComponent<Grow>().ResetStalk();
			branch.localScale = Vector3.zero;
		}
		yield return new WaitForSeconds(1f);
		DisableResetIcon();
		WaterCan.GetComponent<WaterCan>().ifEnableWatercan(true);
	}
    
    public void DisableResetIcon(){
        transform.renderer.enabled = false;
        collider.enabled = false;
        Grow.EnableBranchChange = true;
    }
}
