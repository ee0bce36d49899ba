/*
 * Builds the character menu: Awake spawns the bio prefab for the player index stored in
 * PlayerPrefs under bioTextureSwitchTrans, and UpdateTexts fills in money, energy and fixed skill
 * ratings. Indexes 1, 2 and 3 each have their own prefab and ratings; any other index takes the
 * last case.
 */
using UnityEngine;

[System.Serializable] 
public class PlayerMenuCharacterTexts : MonoBehaviour
{
	public GUIText moneyText;
	public GUIText energyText;
	public GUIText firingText;
	public GUIText stealthText;
	public GUIText healingText;
	public MoneyExpManager moneyExperienceRef;
	public Transform bioTextureSwitchTrans;
	private player playerMplayer;
	private int tempInt;
	private GameObject currentPBio;
	
	public virtual void  Awake (){
		if (PlayerPrefs.GetInt("playerIndex")==1)
			currentPBio = Instantiate(Resources.Load("prefabs/players/bobBio",typeof(GameObject))) as GameObject;
		else if (PlayerPrefs.GetInt("playerIndex")==2)
			currentPBio = Instantiate(Resources.Load("prefabs/players/johnBio",typeof(GameObject))) as GameObject;
		else if (PlayerPrefs.GetInt("playerIndex")==3)
			currentPBio = Instantiate(Resources.Load("prefabs/players/evaBio",typeof(GameObject))) as GameObject;
		else 
			currentPBio = Instantiate(Resources.Load("prefabs/players/samBio",typeof(GameObject))) as GameObject;
		currentPBio.transform.parent = bioTextureSwitchTrans;
	    // Only the root object's layer changes; its children keep their own layers.
	    currentPBio.layer = 8;
	}
	
	public virtual void  UpdateTexts (){
		// Looked up by name on every call, so an object named "player" with a player component
		// must exist when this runs.
		playerMplayer = GameObject.Find("player").GetComponent(typeof(player)) as player;
		moneyText.text = "$" + moneyExperienceRef.GetPlayerMoney() + "";
		// Chosen by the player component's index, not the PlayerPrefs one Awake used. The ratings
		// are fixed out of 10; only energy reads live values, as current over top, such as 40/100.
		if (playerMplayer.GetPlayerIndex()==1) {
			tempInt = playerMplayer.GetPlayerEnergy();
			energyText.text = "" + tempInt + "/" + playerMplayer.GetPlayerTopEnergy();
			firingText.text = "6/10";
			stealthText.text = "4/10";
			healingText.text = "4/10";
		}
		else if (playerMplayer.GetPlayerIndex()==2) {
			tempInt = playerMplayer.GetPlayerEnergy();
			energyText.text = "" + tempInt + "/" + playerMplayer.GetPlayerTopEnergy();
			firingText.text = "3/10";
			stealthText.text = "9/10";
			healingText.text = "2/10";
		}
		else if (playerMplayer.GetPlayerIndex()==3) {
			tempInt = playerMplayer.GetPlayerEnergy();
			energyText.text = "" + tempInt + "/" + playerMplayer.GetPlayerTopEnergy();
			firingText.text = "2/10";
			stealthText.text = "2/10";
			healingText.text = "10/10";
		}
		else {
			tempInt = playerMplayer.GetPlayerEnergy();
			energyText.text = "" + tempInt + "/" + playerMplayer.GetPlayerTopEnergy();
			firingText.text = "9/10";
			stealthText.text = "3/10";
			healingText.text = "2/10";
		}
	}
	
	public virtual void  Main (){
	}
}
