/*
 * At startup, copies positionScale into any GUIQuadObj's scale and sets its location to screen
 * size times sizeScale.
 */
using UnityEngine;
 
[System.Serializable] 
public class menuSetMenuLayoutContinue : MonoBehaviour {
	public Vector2 sizeScale = new Vector2(1,1);
	public Vector2 positionScale = new Vector2(1,1);
	private GUIQuadObj myGuiObj; 
	private GUITexture myGuiTexture;
	public void Awake() {
		myGuiObj = this.gameObject.GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
		if (myGuiObj != null) {		
			myGuiObj.mScale.x = positionScale.x;
			myGuiObj.mScale.y = positionScale.y;
			
			myGuiObj.mLocation.x = Screen.width * sizeScale.x;
			myGuiObj.mLocation.y = Screen.height * sizeScale.y;
			// Only at a width of exactly 480, y rises by 220: height 320 with sizeScale.y 0.5
			// gives 160 + 220 = 380.
			if (Screen.width == 480) myGuiObj.mLocation.y = myGuiObj.mLocation.y + 220;
		}
	}
}
