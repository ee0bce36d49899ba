/*
 * At startup, sets any GUIQuadObj's location from screen size times sizeScale and its scale from
 * positionScale, then moves any GUIText to a pixel offset of screen size times positionScale.
 */
using UnityEngine;
 
[System.Serializable] 
public class menuSetMenuLayout2 : MonoBehaviour {
	public Vector2 sizeScale = new Vector2(1,1);
	public Vector2 positionScale = new Vector2(1,1);
	private GUIQuadObj myGuiObj; 
	private GUIText myGuiText;
	public void Awake() {
		myGuiObj = this.gameObject.GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
		if (myGuiObj != null) {
			myGuiObj.mLocation.x = Screen.width * sizeScale.x;
			myGuiObj.mLocation.y = Screen.height * sizeScale.y;
			myGuiObj.mScale.x = positionScale.x;
			myGuiObj.mScale.y = positionScale.y;
		}
		myGuiText = this.gameObject.GetComponent(typeof(GUIText)) as GUIText;
		if (myGuiText != null) {	 
			// pixelOffset returns a copy, so it is written back; an 800-wide screen with
			// positionScale.x 0.5 gives x 400.
			Vector2 offset = myGuiText.pixelOffset;
			offset.x = Screen.width * positionScale.x;		 
			myGuiText.pixelOffset = offset;
			offset = myGuiText.pixelOffset;
			offset.y = Screen.height * positionScale.y;
			myGuiText.pixelOffset = offset;
		}
	}
}
