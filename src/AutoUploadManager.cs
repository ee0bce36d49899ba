/*
 * Saves the Auto Upload preference every frame a button reports pressed: yes stores 1 and no
 * stores 0. No is checked last, so it wins.
 */
using UnityEngine;

public class AutoUploadManager : MonoBehaviour {
public ButtonCharacterMenuBack noButton;
public ButtonCharacterMenuBack yesButton;
private int autoUpload;
private string lastPressed = "";
private AudioSource audioSource;

public void Awake () {
	if (PlayerPrefs.HasKey("Auto Upload")){
		autoUpload = PlayerPrefs.GetInt("Auto Upload");
	}
	audioSource = this.audio;
}

public void Update () {
	if(yesButton.GetIsPressed()){
		PlayerPrefs.SetInt("Auto Upload", 1);
	}
	if(noButton.GetIsPressed()){
		PlayerPrefs.SetInt("Auto Upload", 0);
	}
}
}
