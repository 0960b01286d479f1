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
		// Subtracting 360 maps a small positive tilt to about -360 and a small negative one to
		// about -1, e.g. 5 degrees reads -355.
		plankAngle = plank.localEulerAngles.z-360;
		
		// FALL (4) would stop all updates; the states set here never reach it.
		if(state < 4){
			// The extra range catches readings near -360, which mean a level plank.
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

				if(prevState != state) {
					//state change
					animation.CrossFade(anim);
					prevState = state;
				}
			}
		}	
		// Falling replays its clip every frame instead of crossfading once.
		if(state == FALLING){
			animation.Play (anim);
		}
	}
}
