/*
 * Scrolls the background down at 50 units per second; once it reaches y = -99, it jumps back to
 * the start position read from the GameLogic on the object tagged "Logic".
 */
using UnityEngine;



public class BackgroundDown : MonoBehaviour {
	public Vector3 speed;
	public Vector3 startPosition;

	// Use this for initialization
	void Start () {
		speed = new Vector3(0,50,0);
		GameObject gameLogic;
		gameLogic = GameObject.FindGameObjectWithTag("Logic");
		startPosition = gameLogic.GetComponent<GameLogic>().startBackgroundPosition;

	}
	
	// Update is called once per frame
	void Update () {
		if ( transform.position.y <= -99){
			transform.position = startPosition;
		}
	
		transform.position = transform.position - speed * Time.deltaTime;
	}
}
