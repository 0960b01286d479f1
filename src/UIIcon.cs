/*
 * Icons share static state. While CurVine is set, each icon whose tag equals Category glows by
 * swapping textures 0 and 1 every half second. A click sends IconFlag to CurVine's
 * GrowWithVariables and keeps texture 1.
 */
using UnityEngine;
using System.Collections;

public class UIIcon : MonoBehaviour {
	
	public static GameObject CurVine = null;
	
	public string IconFlag;
	
	/// <summary>
	/// Needs at least two entries: index 0 is the idle texture and index 1 the lit one, both set on
	/// the parent's material.
	/// </summary>
	public Texture2D[] textures;
	
	public bool glowFlag;
	public static bool ifFinishChosen;
	public bool ifChosen;
	public static string Category;
	public static bool resetAll;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(gameObject.tag == Category && CurVine != null && !glowFlag){
			glowFlag = true;
			StartCoroutine(UIGlow());
		}
		
		// ifFinishChosen is static and cleared here, so only the first matching icon to run this
		// check resets its texture.
		if(gameObject.tag == Category && CurVine == null && ifFinishChosen){
			ifFinishChosen = false;
			ResetTexure();
		}
		
		if(resetAll){
			StartCoroutine(ResetAll());
		}
	}
	
	void InputOnMouseDown(){
		if(gameObject.tag == Category && CurVine != null){
			Debug.Log("choosing vars");
			ifChosen = true;
			glowFlag = false;
			
			transform.parent.renderer.material.mainTexture = textures[1];  
			
			CurVine.GetComponent<GrowWithVariables>().ReceiveVariables(IconFlag);
			
		}
	}
	
	
	void ResetTexure(){
		transform.parent.renderer.material.mainTexture = textures[0];      
		glowFlag = false;
	}
	
	IEnumerator UIGlow(){	
		while(gameObject.tag == Category && CurVine != null){
			transform.parent.renderer.material.mainTexture = textures[0];  
			yield return new WaitForSeconds(.5f);
			transform.parent.renderer.material.mainTexture = textures[1];  
			yield return new WaitForSeconds(.5f);
		}
		
		// A chosen icon keeps texture 1 after glowing stops.
		if(!ifChosen){
			transform.parent.renderer.material.mainTexture = textures[0];  
		}
	}
	
	public IEnumerator ResetAll (){
		ifFinishChosen = false;
		Category = null;
		
		yield return new WaitForSeconds(1f);
		
		ifChosen = false;
		CurVine = null;
		ResetTexure();
		
		resetAll = false;
	}
	
}
