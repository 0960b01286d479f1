/*
 * Plays the pod's growth animation once, after water particles hit it while the water can is
 * pouring.
 */
using UnityEngine;
using System.Collections;

public class Pod : MonoBehaviour {
    bool ifCollideWithWater;
    bool ifWatering;
	bool ifGrown;

    GameObject WaterCan;

	// Use this for initialization
	void Start () {
        WaterCan = GameObject.Find("Water Can");
	}
	
	// Update is called once per frame
	void Update () {
        if (!ifCollideWithWater) {
            ifWatering = false;
        }

        if (!ifGrown && ifWatering) {
			ifGrown = true;
            animation.Play("podGrow");
        }
	}

    /// <summary>
    /// waterFlag is false while WaterTheBulb runs, so only water that hits during a pour counts.
    /// After one second, ifWatering is raised for Update to see.
    /// </summary>
    IEnumerator OnParticleCollision(GameObject col) {

        if (col.tag == "Water" && !ifGrown && !WaterCan.GetComponent<WaterCan>().waterFlag) {
            ifCollideWithWater = true;
            yield return new WaitForSeconds(1);
            ifWatering = true;
            ifCollideWithWater = false;
        }

    }

}
