/*
 * Runs the level flow of a scene. Start fades the camera in from near-black, disables Jack's
 * movement and queues his wave and idle animations. Update starts a level change when ifNextLevel
 * is set, and loads the next scene when JackClimb.ifNextScene is set. Each level change resets
 * Jack's path, eases the level's cloud into place, then pans the camera.
 */
using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour {

	public int curLevelNum = 1;
	public bool ifNextLevel;
	public GameObject[] Levels;
	public GameObject MainCamera;
	Transform curLevel;
	JackClimb jackScript;
	/// <summary>
	/// Static, so the count survives Application.LoadLevel; in scene 1 the next load is scene 2.
	/// </summary>
	public static int curSceneNum = 1;
	GameObject Jack;


	// Use this for initialization
	IEnumerator Start () {
		Debug.Log ("initialize");
		Levels [0] = GameObject.Find ("Levels").transform.FindChild ("Level1").gameObject;
		Levels [1] = GameObject.Find ("Levels").transform.FindChild ("Level2").gameObject;
		Levels [2] = GameObject.Find ("Levels").transform.FindChild ("Level3").gameObject;
		MainCamera = GameObject.Find ("Main Camera");
		MainCamera.camera.enabled = false;
		iTween.CameraFadeAdd ();
		iTween.CameraFadeTo (0.9f, 0.001f);
		yield return new WaitForSeconds (0.001f);
		MainCamera.camera.enabled = true;
		iTween.CameraFadeTo (0f, 2f);
		yield return new WaitForSeconds (2f);
		jackScript = GameObject.Find ("Jack_Animations").GetComponent<JackClimb>();
		jackScript.moveEnable = false;
		Jack = GameObject.Find ("Jack_Animations");
		Jack.animation.PlayQueued ("wave");
		Jack.animation.PlayQueued ("idle");

	}
	
	// Update is called once per frame
	void Update () {
		if (ifNextLevel) {
			ifNextLevel = false;
			StartCoroutine(NextLevel());

		}
		if(JackClimb.ifNextScene){
			// Each flag is cleared before acting, so one request starts one transition rather than
			// one per frame.
			JackClimb.ifNextScene = false;
			Debug.Log ("enter next scene");
			Application.LoadLevel (curSceneNum = curSceneNum + 1);
			curLevelNum = 1;
			JackClimb.isJackReady = true;
		}


		}
	
	IEnumerator NextLevel(){

		Debug.Log ("curlevelnum: " + curLevelNum + "levellength" + Levels.Length);

		// curLevelNum is 1-based. With three Levels, calls from level 1 go to levels 2 and 3; from
		// level 3 the increment gives 4 and nothing moves.
		if (++curLevelNum < Levels.Length+1) {
			Debug.Log ("enter next level");

			Jack.GetComponent<JackClimb>().ResetPath(curLevelNum);
			curLevel = Levels [curLevelNum-1].transform;
			
			iTween.MoveTo (curLevel.FindChild ("LevelCloud").gameObject, 
			               iTween.Hash ("position", curLevel.FindChild ("LevelCloudPos").position,
			            "time", 2f,
			            "easetype", iTween.EaseType.easeOutBack));
			
			yield return new WaitForSeconds (2f);
			
			
			
			// The camera pan starts only after the 2-second cloud move has finished.
			StartCoroutine (MoveCamera (curLevel.FindChild ("LevelCamPos").position));
			

			yield return new WaitForSeconds (4f);
			
		}
	}
	
	
	IEnumerator MoveCamera(Vector3 pos){
		iTween.MoveTo (MainCamera, iTween.Hash (
			"x", pos.x,
			"y", pos.y,
			"time", 4f,
			"easetype", iTween.EaseType.linear
			)
			);
		yield return null;
	}
}
