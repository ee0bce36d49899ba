/*
 * Shows in a GUIText whether the Auto Upload preference is on, and positions the text by screen
 * size.
 */
using UnityEngine;

public class AutoUploadTextController : MonoBehaviour {
	public AutoUploadTextController() {
	
	}
	
	public void  Awake()
	{
		bool auOn = false;
		if(PlayerPrefs.HasKey("Auto Upload")){
			auOn = (PlayerPrefs.GetInt("Auto Upload") == 1);
		}
		GUIText gText = (GUIText) GetComponent(typeof(GUIText));
		if(auOn){
			gText.text = "Auto Upload On";
		} else {
			gText.text = "Auto Upload Off";
		}
	}

	public void  OnGUI()
	{
		int width = Screen.width;
		int height = Screen.height;
		// The x offset is the negative screen height minus 45, so a 480-high screen gives -525.
		int guiWidth = -height-45;
		Vector2 offset = guiText.pixelOffset;
		offset.x = guiWidth;
		guiText.pixelOffset = offset;
		offset = guiText.pixelOffset;
		offset.y = 20;
		guiText.pixelOffset = offset;
	}
}
