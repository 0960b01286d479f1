/*
 * Changes the rigidbody mass in steps of 0.5 and records when a bug arrives.
 */
using UnityEngine;

public class WeightBehavior : MonoBehaviour {

	public bool hasBug;

    public void AddMass()
    {
        rigidbody.mass += .5f;
    }

    public void SubMass()
    {
        rigidbody.mass -= .5f;
    }

	public void AddBug(){
		hasBug = true;
	}
}
