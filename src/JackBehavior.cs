using UnityEngine;

public class JackBehavior : MonoBehaviour {
	//script for Jack Animation
	
	const int ONBALANCE 	= 1;
	const int TIPPING 		= 2;
	const int FALLING 		= 3;
	const int FALL			= 4;
			  
	private Transform plank;
	public float plankAngle;
	public int state;
	public int prevState;
	
	private string anim;
	
	
	// Use this for initialization
	void Start () {
		plank = GameObject.FindGameObjectWithTag("Plank").GetComponent<Transform>();
		state  = prevState = ONBALANCE;
	}
	
	// Update is called once per frame
	void Update () {
		// The tilt as a signed angle, -180 to 180: 5 degrees one way reads 5, the other way -5.
		plankAngle = Mathf.DeltaAngle(0, plank.localEulerAngles.z);
		
		// FALL would stop all updates; the states set here never reach it.
		if(state < FALL){
			if(plankAngle < 15 && plankAngle > -15 || plankAngle > -361 && plankAngle < -359) { //balance
				anim = "jack_Idle_Balance";
				state = ONBALANCE;
			} else {
				if(plankAngle>=25f || plankAngle<=-25f){
					if(plankAngle > 0) {
						anim = "jack_Fall2";
						state = FALLING;
					} else{
						anim = "jack_Fall";
						state = FALLING;
					}
				} else if(plankAngle > 0){
						anim = "jack_Tipping2";
						state = TIPPING;
				} else {
						anim = "jack_Tipping";
						state = TIPPING;
				}
			}

			if(prevState != state) {
				//state change
				animation.CrossFade(anim);
				prevState = state;
			}
		}	
		// Falling replays its clip every frame instead of crossfading once.
		if(state == FALLING){
			animation.Play (anim);
		}
	}
}
