/*
 * Draws one of six water-level textures in the top-left corner, starting at index 5. Each
 * waterUsed call steps down one image, and at index 0 it sets the same object's GameLogic to
 * POD_NOCLICK.
 */
using UnityEngine;

public class BalanceGUI : MonoBehaviour {
	public Texture2D[] waterLevel;
	public int waterLevelCont;
	public GUISkin mySkin;
 
	// Use this for initialization
	void Start () {
		waterLevel = new Texture2D[6];
		for (int i=0; i<waterLevel.Length; i++){
			waterLevel[i] = (Texture2D) Resources.Load("water_UI/water_ui_"+i);
		}
		waterLevelCont = 5;
	}

	void OnGUI(){

		GUI.skin = mySkin;
		GUI.Label(new Rect(0,0,waterLevel[waterLevelCont].width,waterLevel[waterLevelCont].height),waterLevel[waterLevelCont]);

	}

	public void  waterUsed(){
		waterLevelCont --;
		if (waterLevelCont <= 0){
			waterLevelCont = 0;
			this.GetComponent<GameLogic>().gameState = GameLogic.POD_NOCLICK;
		}
	}


}
