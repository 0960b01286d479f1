/*
 * Spawns bugs on a timer, half on the left and half on the right. After the last spawn it waits
 * two seconds and has each bug add its mass to its plank weight.
 */
using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour {


	public int gameState;
	public Vector3 startBackgroundPosition;
	public const int BUG_FALL = 0;
	public const int POD_CLICK = 1;
	public const int POD_NOCLICK = 2;
	public const int LEVEL_WIN = 3;
	public const int JACK_FALL = 4;
	int maxbug;
	int bugCount;
	public GameObject bug;

	// Use this for initialization
	void Start () {
		gameState = POD_CLICK;
		// Four bugs, one every 2 seconds; the last one lands before releaseGame weighs them.
		maxbug = 4;
		InvokeRepeating("ReleaseBug", 2, 2);

	}
	
	void ReleaseBug(){
		GameObject auxBug = null;

		// With maxbug 4, bugs 0 and 1 spawn at x from -100 to -51 and bugs 2 and 3 at x from 50 to
		// 99, all at y 220.
		if (bugCount < maxbug/2){
			auxBug = Instantiate(bug, new Vector3(Random.Range(-100,-50), 220, 0), Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
		}
		else{
			auxBug = Instantiate(bug, new Vector3(Random.Range(50,100), 220, 0), Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
		}
				
		auxBug.name = "bug_" + bugCount;
		bugCount ++;
		if (bugCount == maxbug){
			StartCoroutine("releaseGame");
			CancelInvoke("ReleaseBug");
		}

	}
	
	public IEnumerator releaseGame()
	{
		GameObject[] bugs;
		// Bugs are gathered before the wait, so only bugs that exist at that moment are weighed.
		bugs = GameObject.FindGameObjectsWithTag("Bug");
		yield return new WaitForSeconds(2);
		foreach (GameObject bug in bugs){
			bug.GetComponent<BugBehavior>().AddMassToPlank();
		}
		gameState = POD_CLICK;
	}

}
