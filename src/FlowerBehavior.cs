/*
 * Grows a flower by 0.2 on each local axis every 0.1 seconds until its world scale x reaches 10,
 * then stops and sends FlowerUpdate with ONPLANK to its parent.
 */
using UnityEngine;

public class FlowerBehavior : MonoBehaviour {

	float scaleFactor;
	public const int GROWING = 0;
	public const int ONPLANK = 1;
	public int state;

	// Use this for initialization
	void Start () {
		InvokeRepeating("flowerGrowth",0,0.1f);
		scaleFactor = 0.2f;
		state = GROWING;
		
	}
	
	void flowerGrowth(){
		transform.localScale = transform.localScale + new Vector3(scaleFactor,scaleFactor,scaleFactor);
		if (transform.lossyScale.x >= 10){
			CancelInvoke("flowerGrowth");
			state = ONPLANK;
			transform.parent.SendMessage("FlowerUpdate",FlowerBehavior.ONPLANK);

		}
	}


}
