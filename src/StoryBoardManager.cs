/*
 * Shows the storyboard text for the current day and moves on to gameplay when Skip is pressed.
 * Start reads "Level Index" from PlayerPrefs, creating it as 1 when missing, and loads
 * storyboard/day plus that number into the scroller. It also replaces any menu or shop music with
 * the storyboard theme unless music is muted.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class StoryBoardManager : MonoBehaviour
{
	public StartSkrollin startSkrollinInstance;
	public ButtonShopBuy bSkip;
	public AudioClip sheetPaper;
	public AudioClip menuAccept;
	
	private TextAsset textAssetToDisplay;
	
	private int levelIndex = 1;//first level of story... for showing different storyboard
	
	private bool switchOn;
	
	private GameObject bgmusic;
	private AudioSource audioSource;
	public virtual void  Awake (){
		audioSource = audio;
	}
	
	public virtual void  Start (){
		DayPrefabLoad();
		if (GameObject.Find("bgmShop")!=null)
    		Destroy(GameObject.Find("bgmShop"));
		if (GameObject.Find("bgmMainMenu")!=null)
    		Destroy(GameObject.Find("bgmMainMenu"));
		if (PlayerPrefs.GetInt("muteMusic")==0)
        bgmusic = Instantiate(Resources.Load("prefabs/sounds/bgm/bgmStoryBoardTheme",typeof(GameObject))) as GameObject;
		
	}
	
	public virtual void  Update (){
		if(bSkip.GetIsPressed()){
			audioSource.clip = menuAccept;
			audioSource.Play();
			// A new coroutine starts on each frame the skip flag is set; each waits three seconds
			// before clearing the music and loading a scene.
			StartCoroutine(DeleteBgmsAndStartGame(3));
		}
	}
	
	public virtual IEnumerator DeleteBgmsAndStartGame ( float secs  ){
		yield return new WaitForSeconds(secs);
		if (GameObject.Find("bgmMainMenu")!=null)
    		Destroy(GameObject.Find("bgmMainMenu"));
		if (GameObject.Find("bgmShop")!=null)
    		Destroy(GameObject.Find("bgmShop"));
		
    	// Day 47 goes to scene 5 and every other day to scene 2, so day 48 shows the day47 text
    	// but still loads scene 2.
    	if (levelIndex != 47)
    		Application.LoadLevel(2);
    	else
    		Application.LoadLevel(5);
	}
	
	public virtual void  DayPrefabLoad (){
		if (PlayerPrefs.HasKey("Level Index")){
			levelIndex=PlayerPrefs.GetInt("Level Index");
		}
		else {
			PlayerPrefs.SetInt("Level Index",1);
			levelIndex = 1;
		}
		if (levelIndex > 46) {
			textAssetToDisplay = Resources.Load("storyboard/day47") as TextAsset;
			startSkrollinInstance.SetWindowText(textAssetToDisplay.text);
		}
		else {
			textAssetToDisplay = Resources.Load("storyboard/day" + levelIndex) as TextAsset;
			startSkrollinInstance.SetWindowText(textAssetToDisplay.text);
		}
	}
	
	public virtual void  Main (){
	}
}
