/*
 * Sets any GUIQuadObj's location from screen size times sizeScale and its scale from positionScale
 * at startup, and places the GUIText at a negative pixel offset, in Awake only on a screen exactly
 * 480 wide and again on every OnGUI call at any width.
 */
using UnityEngine;
 
[System.Serializable] 
public class menuSetMenuLayout3 : MonoBehaviour {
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
		if (myGuiText != null && Screen.width == 480) {	 
			Vector2 offset = myGuiText.pixelOffset;
			// With width 480 and positionScale (1,1), x becomes -480 - 1 = -481; y below is also
			// built from the screen width.
			offset.x = -Screen.width - positionScale.x;		 
			myGuiText.pixelOffset = offset;
			offset = myGuiText.pixelOffset;
			offset.y = -Screen.width - positionScale.y;
			myGuiText.pixelOffset = offset;
		}
	}
	
	public void OnGUI() {
		Vector2 offset = myGuiText.pixelOffset;
		offset.x = -Screen.width - positionScale.x;		 
		myGuiText.pixelOffset = offset;
		offset = myGuiText.pixelOffset;
		offset.y = -Screen.width - positionScale.y;
		myGuiText.pixelOffset = offset;
	}
}
