using UnityEngine;

/// <summary>
/// No behavior beyond an empty Start.
/// </summary>
public class ScissorsBehavior : MonoBehaviour
{
	Vector3 mouse_pos;
	// Use this for initialization
	void Start () {
	
	}
}
