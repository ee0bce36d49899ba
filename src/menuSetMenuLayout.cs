/*
 * At startup, fits GUI elements to the screen: a GUIQuadObj gets its location from screen size
 * times sizeScale and its scale from positionScale, and a GUITexture gets its inset size from
 * screen size times sizeScale and its inset x and y straight from positionScale.
 */
using UnityEngine;
 
[System.Serializable] 
public class menuSetMenuLayout : MonoBehaviour {
	public Vector2 sizeScale = new Vector2(1,1);
	public Vector2 positionScale = new Vector2(1,1);
	private GUIQuadObj myGuiObj; 
	private GUITexture myGuiTexture;
	public void Awake() {
		myGuiObj = this.gameObject.GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
		if (myGuiObj != null) {
			myGuiObj.mLocation.x = Screen.width * sizeScale.x;
			myGuiObj.mLocation.y = Screen.height * sizeScale.y;
			myGuiObj.mScale.x = positionScale.x;
			myGuiObj.mScale.y = positionScale.y;
		}
		myGuiTexture = this.gameObject.GetComponent(typeof(GUITexture)) as GUITexture;
		if (myGuiTexture != null) {
			// width
			Rect inset = myGuiTexture.pixelInset;
			inset.width = Screen.width * sizeScale.x;
			myGuiTexture.pixelInset = inset;
			// height		 
			inset = myGuiTexture.pixelInset;
			inset.height = Screen.height * sizeScale.y;
			myGuiTexture.pixelInset = inset;
			
			inset = myGuiTexture.pixelInset;
			inset.x = positionScale.x;
			myGuiTexture.pixelInset = inset;
			inset = myGuiTexture.pixelInset;
			inset.y = positionScale.y;
			myGuiTexture.pixelInset = inset;
		}
	}
}
