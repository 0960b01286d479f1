using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// object vine grow allowing the function to choose vine length and weight
public class GrowWithVariables : Grow
{
	public bool enableWeightChoosing = true; 
	public bool enableLengthChoosing = true;
	public bool ifChosenLength;
	public bool ifChosenWeight;
	public string[] varsCategory; //copy this to prefab grow with variable


	void Update ()
	{		
		// Keeps three category names, the first two feeding WaitForVarsInput as length then
		// weight.
		if(varsCategory.Length != 3){
			varsCategory = new string[]{"Length", "Weight", "Attribute"};
		}
		if(ifBranch){
			Debug.Log(model.transform.localScale.x);
		}
	}
	
    //this return value of the chosen vine attribute
	public void ReceiveVariables(string vars){
		Debug.Log(vars);
		switch(vars){
			case "long":
				Debug.Log("choose long vine");
				finalLength = 2;
				ifChosenLength = true;
				break;
			case "medium":
				Debug.Log("choose medium vine");
				finalLength = 1f;
				ifChosenLength = true;
				break;
			case "short":
				Debug.Log("choose short vine");
				finalLength = 0.5f;
				ifChosenLength = true;
				break;
			case "heavy":
				Debug.Log("choose heavy vine");
				// Weight sets both mass and X thickness: heavy is 3 at 1.5 times initScaleX,
				// normal 2 at 1 times, light 1 at half.
				finalMass = 3;
				gameObject.rigidbody.mass = finalMass;
				Debug.Log(model);
				transform.localScale = new Vector3(1.5f * initScaleX, transform.localScale.y, transform.localScale.z);
				ifChosenWeight = true;
				break;
			case "normal":
				Debug.Log("choose normal vine");
				finalMass = 2;
				gameObject.rigidbody.mass = finalMass;
				transform.localScale = new Vector3(initScaleX, transform.localScale.y, transform.localScale.z);
				ifChosenWeight = true;
				break;
			case "light":
				Debug.Log("choose light vine");
				finalMass = 1;
				gameObject.rigidbody.mass = finalMass;
				transform.localScale = new Vector3(0.5f * initScaleX, transform.localScale.y, transform.localScale.z);
				ifChosenWeight = true;
				break;
			
			case "gooey":
				Debug.Log("choose heavy vine");
				break;
			case "spiky":
				Debug.Log("choose normal vine");
				break;
		}
	
	}
	
	//reference grow class to implement choosing the weight and the length for each vine object
	//And the specification for these attributes should be told to the players and put in UI 
	IEnumerator InputOnMouseDown(){
		if (EnableBranchChange) {
			//make sure it doesn't interupt when it is already in some operation
				if (!ifGrown) {
					//If not, you need to select the weight and the length bebore grwoing
					//Implemeting in WaitForVarsInput()
					Jack.GetComponent<JackClimb>().moveEnable = false;
					StartCoroutine(WaterCan.GetComponent<WaterCan>().WaterTheBulb());
					if(ifBranch) {
						StartCoroutine(WaitForVarsInput());
						// Tells the UI which vine receives the chosen values.
						UIIcon.CurVine = gameObject;
					}
				} 
				else if (ifBranch == true && ifCaterpillarExist == true){ //this if branch contain a caterpillar
					Caterpillar_pic.renderer.enabled=false;
					StartCoroutine(WitherStart ());
					// Wait before re-enabling the can so it does not come back mid-wither.
					yield return new WaitForSeconds(2);
					WaterCan.GetComponent<WaterCan>().ifEnableWatercan(true);
				}
			
		}
	}
	
	IEnumerator WaitForVarsInput()
	{

		//Length
		if(enableLengthChoosing){
			UIIcon.Category = varsCategory[0]; //this gameobject vine don't need fixed value of length and weight
			// Polled every 0.01 s until ReceiveVariables sets the flag; the flag is then cleared
			// so the next watering asks again.
			while(!ifChosenLength){
				Debug.Log("waiting for hoosing length");
				yield return new WaitForSeconds(0.01f);
			}
			//after done, vine grew
			ifChosenLength = false;
		}
		
		//Weight
		if(enableWeightChoosing){
			UIIcon.Category = varsCategory[1];
			while(!ifChosenWeight){
				yield return new WaitForSeconds(0.01f);
			}
			ifChosenWeight = false;
		}
		// Growth starts only after every enabled choice is made.
		StartCoroutine( TriggerGrow());
		Jack.GetComponent<JackClimb>().moveEnable = true;
		UIIcon.resetAll = true;
		yield return null;
	}
}
