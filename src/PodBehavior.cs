/*
 * Lets the player grow up to three flowers by clicking the pod during GameLogic's POD_CLICK state.
 * Each click pours the shared WaterCan, reports water use to BalanceGUI, plays Open then Close and
 * spawns a flower as a child. A bug on the linked weight fills the pod at once and opens it.
 */
using UnityEngine;
using System.Collections;

public class PodBehavior : MonoBehaviour {
	
	const int MAX_FLOWER = 3;
	
	const int NOTHING = 0;
	const int HASBUG = 1;
	const int HASFLOWER = 2;
	
	
	int currentFlowers;
	
	WaterCan can;
	
	public Transform flower;
	public Transform weight;
	
	Light myLight;
	
	int myState;
	
	Color oldColor;
	
	Transform go;
	
	int gameState;

	
	// Use this for initialization
	void Start () {
		
		can = GameObject.FindGameObjectWithTag("water can").GetComponent<WaterCan>();
		// The child light is the hover highlight: range 0 when off, range 20 when on.
		myLight = gameObject.GetComponentInChildren<Light>();
		myLight.enabled = false;
		myLight.range = 0.0f;
		gameObject.animation.wrapMode = WrapMode.Once;
		myState = NOTHING;
	}
	
	public void OnMouseEnter(){
		// gameState is cached here, so clicks count only after the mouse entered while the state
		// was POD_CLICK.
		gameState = GameObject.FindGameObjectWithTag("Logic").GetComponent<GameLogic>().gameState;	
		if(gameState == GameLogic.POD_CLICK){
			myLight.enabled = true;
			myLight.range = 20.0f;
		}
	}
	
	public void OnMouseExit(){
		myLight.enabled = false;
		myLight.range = 0.0f;
	}
	
	public IEnumerator InputOnMouseDown(){
		if(currentFlowers < MAX_FLOWER && gameState == GameLogic.POD_CLICK){
			
			currentFlowers ++;
			StartCoroutine(can.WaterTheBulb());
			GameObject.FindGameObjectWithTag("Logic").GetComponent<BalanceGUI>().waterUsed();
			
			gameObject.animation.PlayQueued("Open");
			gameObject.animation.PlayQueued("Close");
		
			// Each flower spawns 10 units higher than the last; for example, the second appears at
			// the weight's y + 20.
			Vector3 flowerPos = new Vector3(weight.transform.position.x, weight.transform.position.y + (10 * currentFlowers) , weight.transform.position.z);
			
			go = Instantiate(flower, flowerPos, Quaternion.identity) as Transform;
		
			go.transform.parent = transform;
		
			yield return new WaitForSeconds(3);
		}
		// Also reached on clicks after the pod is full, which queues Open again.
		if (currentFlowers == MAX_FLOWER){
			gameObject.animation.PlayQueued("Open");
		}
		yield break;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Runs once, because myState leaves NOTHING; setting currentFlowers to MAX_FLOWER blocks
		// any further clicks.
		if(weight.GetComponent<WeightBehavior>().hasBug && myState == NOTHING){
			myState = HASBUG;
			currentFlowers = MAX_FLOWER;
			gameObject.animation.Play("Open");
		}
	}
	
	void FlowerUpdate(float state){
		print("Flower update recieved");
		// Only ONPLANK adds mass, 0.5 per call.
		if(state == FlowerBehavior.ONPLANK){
			weight.GetComponent<WeightBehavior>().AddMass();	
		}
	}
}
