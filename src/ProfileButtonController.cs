/*
 * Edits a stored profile of name, email and zip. Awake loads each field from PlayerPrefs under
 * "Profile " plus the field name, OnGUI draws a text area for each field and places the labels,
 * and UpdateProfile writes a value and shows it as saved. Next saves the edited texts, Back writes
 * the loaded ones again, and Return or a typed newline saves from OnGUI. The field buttons only
 * play a sound, because typing happens in the text areas.
 */
using UnityEngine;

[System.Serializable] 
public class ProfileButtonController : MonoBehaviour
{

	public GUIText nameText;
	public GUIText emailText;
	public GUIText zipText;
	
	public ButtonCheatMenuOpenKeyboard nameButton;
	public ButtonCheatMenuOpenKeyboard emailButton;
	public ButtonCheatMenuOpenKeyboard zipButton;
	
	public ButtonCharacterMenuBack backButton;
	public ButtonCharacterMenuBack nextButton;
	
	public AudioClip menuAccept;
	public AudioClip valid;
	public AudioClip invalid;
	
	
	/// <summary>
	/// Values read at Awake; Back writes these again.
	/// </summary>
	private string originalNameText = string.Empty;
	private string originalEmailText = string.Empty;
	private string originalZipText = string.Empty;
	
	/// <summary>
	/// Live text-area contents, starting equal to the loaded values.
	/// </summary>
	private string newNameText = string.Empty;
	private string newEmailText = string.Empty;
	private string newZipText = string.Empty;
	
	private string lastPressed = string.Empty;
	
	private AudioSource audioSource;
	
	private string cheatTextBak = "Cheat code.";
	
	private bool playedOnce;
	
	private bool isDemo;
	
	private bool iWhatEverythingToggled = true;
	
	public virtual void  Awake (){
		if (PlayerPrefs.HasKey("Profile Name")) {
			originalNameText = PlayerPrefs.GetString("Profile Name");
			newNameText = originalNameText;
		}
		if (PlayerPrefs.HasKey("Profile Email")) {
			originalEmailText = PlayerPrefs.GetString("Profile Email");
			newEmailText = originalEmailText;
		}
		if (PlayerPrefs.HasKey("Profile Zip")) {
			originalZipText = PlayerPrefs.GetString("Profile Zip");
			newZipText = originalZipText;
		}
		nameText.text = "Name: " + originalNameText;
		emailText.text = "Email: " + originalEmailText;
		zipText.text = "Zip: " + originalZipText + "\n\n*Name (Handle) is Required";
		
		// At 480 pixels wide the zip label drops its value and keeps only the note; OnGUI moves it
		// again every frame.
		if (Screen.width == 480){
			zipText.pixelOffset = new Vector2(-281, zipText.pixelOffset.y);
			zipText.pixelOffset = new Vector2(zipText.pixelOffset.x, -153);
			zipText.text = "\n\n*Name (Handle) is Required";
		}
		
		audioSource = audio;
		
		if (!isDemo && PlayerPrefs.GetInt("demoMode") == 1)
			isDemo = true;
	}
	
	public virtual void  Start (){
	}
	
	/// <summary>
	/// Field-button flags are cleared after use so each press acts once; the Next and Back flags
	/// are not cleared here.
	/// </summary>
	public virtual void  Update (){
		if(nameButton.GetIsPressed()){
			OpenKeyboard(newNameText);
			nameButton.SetIsPressed(false);
			lastPressed = "Name";
		}
		if(emailButton.GetIsPressed()){
			OpenKeyboard(newEmailText);
			emailButton.SetIsPressed(false);
			lastPressed = "Email";
		}
		if(zipButton.GetIsPressed()){
			OpenKeyboard(newZipText);
			zipButton.SetIsPressed(false);
			lastPressed = "Zip";
		}
		if(nextButton.GetIsPressed()){
			UpdateProfile(newNameText,"Name");
			UpdateProfile(newEmailText,"Email");
			UpdateProfile(newZipText,"Zip");
		}
		if(backButton.GetIsPressed()){
			UpdateProfile(originalNameText,"Name");
			UpdateProfile(originalEmailText,"Email");
			UpdateProfile(originalZipText,"Zip");
		}
	}
	
	public virtual void  OnGUI (){
		var   screenWidth = Screen.width;
		var   screenHeight = Screen.height;
		// Areas scale with the screen: on 800 by 480 the first starts at x 248, y 120, and is 400
		// wide and 48 high, since height also uses the width.
		newNameText = GUI.TextArea(new Rect(screenWidth*.31f,screenHeight*.25f,screenWidth*.5f,screenWidth*.06f),newNameText);
		newEmailText = GUI.TextArea(new Rect(screenWidth*.31f,screenHeight*.40f,screenWidth*.5f,screenWidth*.06f),newEmailText);
		newZipText = GUI.TextArea(new Rect(screenWidth*.31f,screenHeight*.56f,screenWidth*.5f,screenWidth*.06f),newZipText);
		// Labels are placed from screen height: at 480 high, x becomes -530 and the name, email
		// and zip rows sit at -134.4, -192 and -240.
		zipText.pixelOffset = new Vector2(-screenHeight-50, zipText.pixelOffset.y);
		zipText.pixelOffset = new Vector2(zipText.pixelOffset.x, -screenHeight*.5f);
		nameText.pixelOffset = new Vector2(-screenHeight-50, nameText.pixelOffset.y);
		nameText.pixelOffset = new Vector2(nameText.pixelOffset.x, -screenHeight*.28f);
		emailText.pixelOffset = new Vector2(-screenHeight-50, emailText.pixelOffset.y);
		emailText.pixelOffset = new Vector2(emailText.pixelOffset.x, -screenHeight*.40f);

		// Return saves every field. A newline typed into a field also saves it, without the newline.
		if(Input.GetKeyUp(KeyCode.Return)|| (newNameText != string.Empty && newNameText.Contains("\n"))){
			// Every newline is removed before saving, so none reaches PlayerPrefs.
			if (newNameText.Contains("\n"))
					newNameText = newNameText.Replace("\n",string.Empty);
			UpdateProfile(newNameText,"Name");
		}
		
		if(Input.GetKeyUp(KeyCode.Return)|| (newEmailText != string.Empty && newEmailText.Contains("\n"))){
			if (newEmailText.Contains("\n"))
					newEmailText = newEmailText.Replace("\n",string.Empty);
			UpdateProfile(newEmailText,"Email");
		}
		if(Input.GetKeyUp(KeyCode.Return)|| (newZipText != string.Empty && newZipText.Contains("\n"))){
			if (newZipText.Contains("\n"))
					newZipText = newZipText.Replace("\n",string.Empty);
			UpdateProfile(newZipText,"Zip");
		}
	}
		
	/// <summary>
	/// Plays the accept clip and sets playedOnce; text entry itself happens in the OnGUI text
	/// areas.
	/// </summary>
	public virtual void  OpenKeyboard ( string withText  ){
		playedOnce = true;
		audioSource.clip = menuAccept;
		audioSource.Play();
	}
	
	/// <summary>
	/// The key is "Profile " plus param, matching what Awake reads. The current clip plays only
	/// when the source is idle, so saving three fields in one frame gives one sound.
	/// </summary>
	public virtual void  UpdateProfile ( string value , string param  ){
		PlayerPrefs.SetString("Profile " + param,value);
		if (param=="Name")
			nameText.text = "Saved Name as: " + value;
		if (param=="Email")
			emailText.text = "Saved Email as: " + value;
		if (param=="Zip")
			zipText.text = "Saved Zip as: " + value;
		if (!audioSource.isPlaying)
			audioSource.Play();
	}
	
	public virtual void  Main (){
	}
}
