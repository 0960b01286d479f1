/*
 * After the first Space press, plays the music, the camera animation and then the title animation,
 * fades the camera and loads scene index 1. BGSound survives the load through DontDestroyOnLoad.
 */
using UnityEngine;
using System.Collections;

public class TitleScreen : MonoBehaviour {
	
 	private GameObject MainCamera;
	private GameObject Title;
    private GameObject BGSound;
	private int[] sw;
    private int[] sh;
        
    private int k;
    private bool ifGameStarted;
	
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(GameObject.Find("BGSound"));
		iTween.CameraFadeAdd();
		MainCamera = GameObject.Find("Main Camera");
		Title = GameObject.Find("Title");
        BGSound = GameObject.Find("BGSound");

	}
	
	// Update is called once per frame
	void Update () {
		// ifGameStarted makes StartGame run only once.
		if( Input.GetKeyDown (KeyCode.Space) && !ifGameStarted ){
			ifGameStarted = true;
			StartCoroutine(StartGame());
		}
	}
	
	IEnumerator StartGame(){
        BGSound.audio.Play();
		MainCamera.animation.Play();
		// Waits for the length of the camera's default clip; the title wait below works the same
		// way and adds three seconds.
		yield return new WaitForSeconds(MainCamera.animation.clip.length);
		Title.animation.PlayQueued("Title_anim", QueueMode.CompleteOthers);
		yield return new WaitForSeconds(Title.animation.clip.length);
		yield return new WaitForSeconds(3f);
		iTween.CameraFadeTo(0.9f,2f);
		yield return new WaitForSeconds(2f);
		Application.LoadLevelAsync(1);
	}
}
