using UnityEngine;

/// <summary>
/// Empty component with no behavior of its own.
/// </summary>
public class WaterCanBalanceBehavior : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
