using UnityEngine;

/// <summary>
/// All selection behavior lives in UIIcon; this class declares only empty Start and Update.
/// </summary>
public class UIChooseWeight : UIIcon {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
