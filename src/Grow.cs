/*
 * Drives a plant piece, either a trunk or a branch, that grows when watered and can be shrunk
 * again by a caterpillar. Start finds the child and scene objects, hides every branch by zeroing
 * its scale after saving the scale, and sets the rigidbody to its starting mass. A click that runs
 * InputOnMouseDown waters the plant and calls TriggerGrow, which calls GrowStart. GrowStart scales
 * the model with iTween, and iTween sends the tweened centre of mass and mass to SetCOM and
 * SetMass on this object; GrowBranches then scales the branches back up. On a grown branch,
 * OnMouseEnter can mark a caterpillar, and a click then runs WitherStart, which reverses the
 * growth while the caterpillar crawls and eats. The static flags are shared by every instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Grow : MonoBehaviour
{	
	public bool ifGrown;
	public bool witherEnable;
	/// <summary>
	/// finalMass is set back to this at the end of WitherStart.
	/// </summary>
	public const float DefaultFinalMass = 1f;
	/// <summary>
	/// Set true once a trunk finishes TriggerGrow; static, so it is shared by all instances.
	/// </summary>
	public static bool StalkReady;
	private enum weight{
		light,
		normal,
		heavy
	}

	private Quaternion OrigRotation;
	private Transform startPoint;
	private Transform endPoint;
	private Transform branchRoot;
	public GameObject model;
	public GameObject Jack;
	
	public float growTime;
	public float initialMass=0.001f; //basic mass
	public float finalMass=DefaultFinalMass; // this is weight of the vine
	
	public bool ifBranch = true;
	public bool ifCaterpillarExist;
	/// <summary>
	/// Original scale of each branch, saved in Start before zeroing; GrowBranches tweens back to
	/// these and WitherBranches tweens to zero.
	/// </summary>
	private Dictionary<Transform, Vector3> branchScales = new Dictionary<Transform, Vector3> ();
	private bool isGrowing;
	public GameObject WaterCan;
	public float finalLength = 2f;
	public GameObject Caterpillar_pic;
	private GameObject Caterpillar_model;
	private Transform Caterpillar_head;
	
	
	public static bool EnableBranchChange = true; // For debug
	
	public AudioClip growSound;
	public AudioClip eatSound;
	/// <summary>
	/// Saved in Start; WitherStart restores the x scale to it.
	/// </summary>
	public float initScaleX;


	// Use this for initialization
	void Start ()
	{
		//caterpillar
		Caterpillar_pic=GameObject.Find("Caterpillar_pic");
		Caterpillar_pic.renderer.enabled=false;
		
		Caterpillar_model = GameObject.Find ("Caterpillar_model");
			Caterpillar_model.transform.FindChild ("caterpillar_body").renderer.enabled = false;
			
			Caterpillar_head = Caterpillar_model.transform.FindChild("Caterpillar_head");
		
		//character
		Jack = GameObject.Find ("Jack_Animations");
		
		startPoint = transform.FindChild ("StartPoint");
		endPoint = transform.FindChild ("EndPoint");
		branchRoot = transform.FindChild ("Branches");
		model = transform.FindChild ("model").gameObject;
		WaterCan = GameObject.Find ("Water Can");
		
		// Centre of mass starts at half the StartPoint offset, the same value the COM tween in
		// GrowStart begins from.
		GetComponent<COMMove>().SetCOM (startPoint.localPosition / 2f);
		rigidbody.mass = initialMass;
		
		// Each branch hinges on this rigidbody and stays invisible (scale zero) until GrowBranches
		// scales it up.
		foreach (Transform branch in branchRoot) {
			branch.hingeJoint.connectedBody = rigidbody;
			branchScales [branch] = branch.localScale;
			branch.localScale = Vector3.zero;
		}
		// ResetStalk restores this rotation.
		OrigRotation = transform.rotation;
		ChangeGlowEnable (false);
 
		
		initScaleX = transform.localScale.x;
		
		
		// calculate grow time
		growTime *= finalLength;
		// Both cases assign growTime outright, so a branch with finalLength 2 gets 4 seconds, and
		// a trunk is forced to length 2 with 1 second.
		if(ifBranch){
			growTime = 2* finalLength;
		}
		else{
			finalLength = 2; //trunk uses specified length
			growTime = 1;
		}
		
		// Caterpillar withering is only possible in scenes after 2.
		if(Controller.curSceneNum > 2){
			witherEnable = true;
		}
		else{
			witherEnable = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public IEnumerator TriggerGrow(){
		yield return new WaitForSeconds(1f);
		// GrowBranches sets ifGrown as soon as growth starts, so later calls skip GrowStart.
		if (!isGrowing && !ifGrown) {
			isGrowing = true;
			Debug.Log("start grow");
			GrowStart ();
		
		}
		// Trunk only: two seconds later the trunk stops colliding, every child branch glows, and
		// Jack may move if JackClimb reports him ready.
		yield return new WaitForSeconds(2f);
		if(!ifBranch){
			collider.enabled=false;
			foreach(Transform child in branchRoot){
				child.GetComponent<Grow>().ChangeGlowEnable(true);
				Debug.Log("scene"+Controller.curSceneNum);
			}
			StalkReady = true;
			
			Debug.Log("move enable"+ Jack.GetComponent<JackClimb>().moveEnable);
			Debug.Log("move enable"+ Jack.GetComponent<JackClimb>().moveEnable);
			if(JackClimb.isJackReady){
				Jack.GetComponent<JackClimb>().moveEnable = true;
			}
		}
	}
	
	/// <summary>
	/// An ungrown piece is watered and grown. A grown branch that is flagged with a caterpillar
	/// withers instead.
	/// </summary>
	public IEnumerator InputOnMouseDown(){
		if (EnableBranchChange) {
			//make sure it doesn't interupt when it is already in some operation
				if (!ifGrown) {
					StartCoroutine(WaterCan.GetComponent<WaterCan>().WaterTheBulb());
					StartCoroutine(TriggerGrow());
				} 
				else if (ifBranch == true && ifCaterpillarExist == true){ //this if branch contain a caterpillar 
					Caterpillar_pic.renderer.enabled=false;
					StartCoroutine(WitherStart ());
					WaterCan.GetComponent<WaterCan>().ifEnableWatercan(true);
					yield return null;
				}
		}
	}
	
	public void OnMouseEnter(){
		
			// The flag is set only while the pointer is over the branch; OnMouseExit clears it, so
			// the wither click must land before the pointer leaves.
			if (witherEnable&&ifBranch == true && ifGrown == true && ifCaterpillarExist == false) {
				ifCaterpillarExist = true;
				WaterCan.GetComponent<WaterCan>().ifEnableWatercan(false);
				Caterpillar_pic.renderer.enabled=true;
			}

	}
			
	public void OnMouseExit(){
		WaterCan.GetComponent<WaterCan>().ifEnableWatercan(true);
		Caterpillar_pic.renderer.enabled=false;
		ifCaterpillarExist = false;
	}
	
	 public void GrowStart()
	{
		
			isGrowing = true;
			audio.PlayOneShot(growSound);
			// vine growth
			if (!ifBranch) {
				// The trunk stretches along z; a branch opens its pod and stretches along y.
				VineGrow (finalLength, "z", growTime); //trunk Z： （z+）
			} else {
			transform.FindChild("Pod").animation.Play("Open");
				VineGrow (finalLength, "y", growTime);
			}
			
			// The centre of mass moves linearly from half the start point to half the end point,
			// and the mass from initialMass to finalMass, both over growTime.
			iTween.ValueTo (gameObject, iTween.Hash ("from", startPoint.localPosition / 2f, "to", endPoint.localPosition / 2f, "time", growTime, "onupdate", "SetCOM", "easetype", iTween.EaseType.linear));
			iTween.ValueTo (gameObject, iTween.Hash ("from", initialMass, "to", finalMass, "time", growTime, "onupdate", "SetMass", "easetype", iTween.EaseType.linear));
			StartCoroutine (GrowBranches ());
	}
	
	public IEnumerator WitherStart ()
	{
		
		// Mirrors GrowStart in reverse: the model shrinks to y 0.2, and the centre of mass and the
		// mass tween back, all over growTime.
		StartCoroutine (WitherBranches (growTime));
		isGrowing = true;
		VineGrow (0.2f, "y", growTime);
		StartCoroutine (CaterpillarMove (growTime))	; //crawl time
		StartCoroutine(CaterpillarAnimation());
		iTween.ValueTo (gameObject, iTween.Hash ("from", endPoint.localPosition / 2f, "to", startPoint.localPosition / 2f, "time", growTime, "onupdate", "SetCOM", "easetype", iTween.EaseType.linear));
			iTween.ValueTo (gameObject, iTween.Hash ("from", finalMass, "to", initialMass, "time", growTime, "onupdate", "SetMass", "easetype", iTween.EaseType.linear));
		
		// After the shrink, the pod closes, the x scale returns to initScaleX, and finalMass goes
		// back to the default.
		yield return new WaitForSeconds(growTime);
		
		transform.FindChild("Pod").animation.Play("Close");
		Debug.Log(initScaleX + " " + model.transform.localScale);
		transform.localScale = new Vector3(initScaleX, transform.localScale.y, transform.localScale.z);
		Debug.Log(initScaleX + " " + model.transform.localScale);
		finalMass = DefaultFinalMass;
	}

	public IEnumerator CaterpillarAnimation(){
				
		// start crawling animation
		Caterpillar_model.transform.FindChild("caterpillar_body").renderer.enabled=true;
		Caterpillar_model.animation.Play ("crawling");
		// The crawl plays for one third of its clip before eating starts.
		yield return new WaitForSeconds (Caterpillar_model.animation ["crawling"].length / 3);

		// eating
		Caterpillar_model.animation.Play ("eating");
		audio.PlayOneShot (eatSound); 
		yield return new WaitForSeconds (Caterpillar_model.animation ["eating"].length);
		
		Caterpillar_model.transform.FindChild("caterpillar_body").renderer.enabled=false;
	}
	
	public IEnumerator CaterpillarMove(float crawlTime){
		
		//start point & end point
		Vector3 StartPos = transform.FindChild("model").FindChild("CrawlStartPoint").position;
		Vector3 EndPos = transform.FindChild("model").FindChild("CrawlEndPoint").position;

		// set parent to head to move it
		Caterpillar_head.position = new Vector3(StartPos.x, StartPos.y, Caterpillar_head.position.z);
		Caterpillar_head.parent = null;
		Caterpillar_model.transform.parent = Caterpillar_head;
		// Start left of end means a rightward crawl; each direction uses its own rotation and
		// offset from the head.
		if(StartPos.x<EndPos.x){ //r
			Caterpillar_model.transform.rotation = new Quaternion(0, 0, -0.2f, 1);
			Caterpillar_model.transform.localPosition = new Vector3(-3.540147f, 0, 0);
		}
		else{
			Caterpillar_model.transform.rotation = new Quaternion(-0.2f, 1, 0, 0);
			Caterpillar_model.transform.localPosition = new Vector3(3.138773f, 0, 0);
		}
			
		iTween.MoveTo (Caterpillar_head.gameObject, iTween.Hash ("x", EndPos.x, "y", EndPos.y, "time", crawlTime, "easetype", iTween.EaseType.linear));
				
		yield return new WaitForSeconds (crawlTime);
		
		Caterpillar_model.transform.parent = null;
		Caterpillar_head.parent = Caterpillar_model.transform;
	}
	
	
	public void SetMass (float mass)
	{
		rigidbody.mass = mass;
	}
	
	public IEnumerator GrowBranches ()
	{
		// Set before the wait so that repeated triggers are blocked during growth.
		ifGrown = true;
		yield return new WaitForSeconds (growTime);
		if(ifBranch){
			ChangeGlowEnable (false);
		}
		// Glow is switched on when a branch starts scaling; a piece with no branches keeps its
		// glow off.
		foreach (Transform branch in branchScales.Keys) { 
			iTween.ScaleTo (branch.gameObject, iTween.Hash ("scale", branchScales [branch], "time", growTime, "easetype", iTween.EaseType.easeOutCirc));
				ChangeGlowEnable (true); //Luminous close give water and the Bulb blooms.
		}
		
		isGrowing = false;


	}
	//WitherVine dont need WaterCan
	public IEnumerator WitherBranches(float witherTime){
		foreach (Transform branch in branchScales.Keys) {
			iTween.ScaleTo (branch.gameObject, iTween.Hash ("scale", Vector3.zero, "time", witherTime, "easetype", iTween.EaseType.easeOutCirc));
		}
		yield return new WaitForSeconds(witherTime);
		
		// Clearing ifGrown lets the branch be watered and grown again.
		isGrowing = false;
		ChangeGlowEnable (true);
		ifGrown = false;
	}
	
	/// <summary>
	/// Shrinks the model within 0.5 seconds, then restores collision, starting mass and rotation.
	/// </summary>
	public void ResetStalk(){
		
		ifGrown = false;
		if(ifBranch){
		VineGrow (0.2f,"y", 0.5f);
		}
		else
			VineGrow (0.5f,"z", 0.5f);
		collider.enabled = true;
		rigidbody.mass = initialMass;
		transform.rotation = OrigRotation;
		if(ifBranch) ChangeGlowEnable (false);		
	}
	
	/// <summary>
	/// The growTime parameter hides the field. Branches ease with a bounce and trunks move
	/// linearly; iTween changes only the named axis.
	/// </summary>
	public void VineGrow(float length, string direction, float growTime){	
			Debug.Log(growTime);
			iTween.EaseType easetype;
			if(ifBranch) easetype = iTween.EaseType.easeOutBounce;
			else easetype = iTween.EaseType.linear;
			
			iTween.ScaleTo(transform.FindChild("model").gameObject, iTween.Hash(direction, length, "time", growTime, "easetype", easetype));
	}
	
	/// <summary>
	/// Only branches glow; every emitter under the Glow child is switched together.
	/// </summary>
	private void ChangeGlowEnable (bool flag)
	{
		if (ifBranch) {
			foreach (Transform child in transform.FindChild("Glow")) {
				child.particleEmitter.emit = flag;
			}
		}
	}
}
