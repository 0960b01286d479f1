/*
 * Moves a bug through two active states. It falls at 80 units per second until setPosition pins it
 * to a weight, then follows that weight while keeping the height gap it had on landing.
 * AddMassToPlank later credits mass and a bug count to that weight.
 */
using UnityEngine;


public class BugBehavior : MonoBehaviour {

	float speed;
	Vector3 direction;
	public int state;
	public const int QUEUED = 0;
	public const int FALLING = 1;
	public const int ONPLANK = 2;
	public const int EATINGFLOWER = 3;
	Transform WeightTransfom;
	public Vector3 plankSlot = Vector3.zero; 
	Vector3 newPosition;
	float offset;

	
	// Use this for initialization
	void Start () {
		
		speed = 80;
		state = FALLING;
		direction = Vector3.down;
	}
	
	// Update is called once per frame
	void Update () {
		
		switch (state){ 
		case FALLING:

			transform.position = transform.position + direction * speed * Time.deltaTime;
			break;
			
			
		case ONPLANK:
			newPosition = new Vector3(WeightTransfom.position.x, WeightTransfom.position.y + offset, transform.position.z);
			// With speed lowered to 10, the lerp factor is deltaTime times 10, so at 60 fps the
			// bug closes about a sixth of the remaining gap each frame.
			transform.position = Vector3.Lerp(transform.position, newPosition, Time.deltaTime * speed);
				
			break;
		
		}
	}

	public void setPosition(Transform t){
		if(state == FALLING){
			state = ONPLANK;
			// A bug landing on another bug takes that bug's weight, so stacked bugs all follow and
			// load the same weight.
			if (t.tag.Equals("Bug")) WeightTransfom = t.GetComponent<BugBehavior>().getWeightTransform();
			else WeightTransfom = t;
			newPosition = new Vector3(WeightTransfom.position.x, transform.position.y, transform.position.z);
			
			speed = 10f;
			// The offset keeps the bug at its landing height above the weight; a bug touching at y
			// 40 over a weight at y 30 rides 10 above it.
			offset = transform.position.y - WeightTransfom.position.y;
		}
	}

	public Transform getWeightTransform(){
		return WeightTransfom;
	}

	public void AddMassToPlank(){
		WeightTransfom.GetComponent<WeightBehavior>().AddMass();
		WeightTransfom.GetComponent<WeightBehavior>().AddBug();
	}

 
}
