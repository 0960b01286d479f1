/*
 * Keeps the can under the mouse and plays a pour sequence. waterFlag is both the busy flag during
 * WaterTheBulb and the on/off switch set by ifEnableWatercan.
 */
using UnityEngine;
using System.Collections;

public class WaterCan : MonoBehaviour {
	
    Vector2 mouse_pos;
	public bool waterFlag = true;

	Transform Water;

    public AudioClip waterSound;

	void Start () {

        Screen.showCursor = true;
	
		Water = transform.FindChild("Water");
		Water.particleEmitter.emit = false;
	}
	
	void Update () {
        if (Camera.main != null) {
            mouse_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(mouse_pos.x, mouse_pos.y, transform.position.z);
        }
	}
		
	public IEnumerator WaterTheBulb(){
		// Calls while waterFlag is false do nothing. The flag stays false for about 2.2 seconds:
		// 0.2 before emitting, 1.3 of emission, a 0.2 pause and 0.5 for the tilt back.
		if(waterFlag){
			waterFlag = false;
			iTween.RotateTo(gameObject, iTween.Hash("z", 45f, "time", .5f, "easetype", iTween.EaseType.easeOutExpo));
			
			yield return new WaitForSeconds(.2f);
			Water.particleEmitter.emit = true;
            audio.PlayOneShot(waterSound);
			yield return new WaitForSeconds(1f);
			yield return new WaitForSeconds(.3f);
			Water.particleEmitter.emit = false;
			yield return new WaitForSeconds(.2f);
			
			iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f, "easetype", iTween.EaseType.easeOutExpo));
			yield return new WaitForSeconds(.5f);
			waterFlag = true;
			yield break;
		}
		
	}
	
	/// <summary>
	/// Hiding the model also clears waterFlag, so no watering happens until the can is enabled
	/// again.
	/// </summary>
	public void ifEnableWatercan(bool flag){
		transform.FindChild("Model").renderer.enabled = flag;
		waterFlag = flag;
	}

}
