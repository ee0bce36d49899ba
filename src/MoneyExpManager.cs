/*
 * Keeps the player's money and experience in memory, loaded from PlayerPrefs on Awake when a saved
 * balance exists, and writes them back with a match reward in SaveMoneyExpState. savedMoney and
 * savedExp hold the balance at the last load or save, so the lifetime totals gain only the
 * difference. AddMoney writes its new balance at once; other changes stay in memory until the next
 * save.
 */
using UnityEngine;

[System.Serializable] 
public class MoneyExpManager : MonoBehaviour
{
	private int playerMoney;
	private int playerExp;
	/// <summary>
	/// Balance at the last load or save, the baseline for the lifetime totals.
	/// </summary>
	private int savedMoney;
	private int savedExp;
	private bool isDemo;
	
	/// <summary>
	/// With no saved balance, money and experience start at zero and no ad is loaded or shown.
	/// </summary>
	public virtual void  Awake (){
			if(PlayerPrefs.HasKey("playerMoney"))
			LoadMoneyExpState();
	}
	
	public virtual void  LoadMoneyExpState (){
		Debug.Log("Load HeyZap");
		HeyzapLib.load("com.MelvoZa.DeadStrikeFree");
		HeyzapLib.enableAds();
		HeyzapLib.showAd();
		Debug.Log("showad");
		print("loadMoney");
		playerMoney = PlayerPrefs.GetInt("playerMoney");
		playerExp = PlayerPrefs.GetInt("playerExp");
		Debug.Log("Player Now Has: " + playerMoney);
		// Demo mode replaces the loaded balance with 8000.
		if (!isDemo && PlayerPrefs.GetInt("demoMode") == 1) {
			isDemo = true;
			playerMoney = 8000;
		}
		CheckForCheats();
		// Taken after the demo and cheat overrides, so those balances never count as earnings.
		savedMoney = playerMoney;
		savedExp = playerExp;
	}
	
	public virtual void  AddMoney ( int value  ){
		playerMoney = playerMoney + value;
		PlayerPrefs.SetInt("playerMoney",playerMoney);
		Debug.Log("Player Now Has: " + playerMoney);
	}
	
	/// <summary>
	/// Spends only when the balance covers it, otherwise nothing changes; RevExp works the same
	/// way.
	/// </summary>
	public virtual void  RevMoney ( int value  ){
		if (value <= playerMoney)
			playerMoney = playerMoney - value;
	}
	
	public virtual void  AddExp ( int value  ){
		playerExp = playerExp + value;
	}
	
	public virtual void  RevExp ( int value  ){
		if (value <= playerExp)
			playerExp = playerExp - value;
	}
	
	public virtual int  GetPlayerMoney (){
		return playerMoney;
	}
	
	public virtual int  GetPlayerExp (){
		return playerExp;
	}
	
	public virtual void  OnApplicationQuit (){
	}
	
	/// <summary>
	/// Index 2 gets double, 10000 instead of 5000 when hit and 30000 instead of 15000 otherwise;
	/// PlayerReward is 1 only when not hit.
	/// </summary>
	public virtual void  SaveMoneyExpState ( int playerIndex , bool playerGotHit  ){
		if (playerGotHit)
			if (playerIndex !=2 ) {
				playerMoney = playerMoney + 5000;
				PlayerPrefs.SetInt("PlayerReward",0);
			}
			else {
				playerMoney = playerMoney + 10000;
				PlayerPrefs.SetInt("PlayerReward",0);
			}
		else if (playerIndex !=2 ) {
			playerMoney = playerMoney + 15000;
			PlayerPrefs.SetInt("PlayerReward",1);
		}
		else {
			playerMoney = playerMoney + 30000;
			PlayerPrefs.SetInt("PlayerReward",1);
		}
		// Totals add what the balance gained since it was loaded or last saved here: 2000 held
		// plus 15000 won adds 15000.
		if (!CheatManager.IsCheatOn()) {
			var   money = PlayerPrefs.GetInt("Total Money Earned",0);
			PlayerPrefs.SetInt("Total Money Earned",money + playerMoney - savedMoney);
			Debug.Log("Total Money Earned:" + (money + playerMoney - savedMoney));
			var   exp = PlayerPrefs.GetInt("Total EXP Earned",0);
			PlayerPrefs.SetInt("Total EXP Earned",exp + playerExp - savedExp);
			Debug.Log("Total EXP Earned:" + (exp + playerExp - savedExp));
		}
		else 
			Debug.Log("CAN'T SAVE DATA!");
		PlayerPrefs.SetInt("playerMoney",playerMoney);
		PlayerPrefs.SetInt("playerExp",playerExp);
		savedMoney = playerMoney;
		savedExp = playerExp;
		// These two keys keep the highest balance seen, not a sum.
		if (PlayerPrefs.GetInt("maxMoneyEarned") < playerMoney)
			PlayerPrefs.SetInt("maxMoneyEarned",playerMoney);
		if (PlayerPrefs.GetInt("totalExpEarned") < playerExp)
			PlayerPrefs.SetInt("totalExpEarned",playerExp);
	}
	
	public virtual void  CheckForCheats (){
		if (PlayerPrefs.GetInt("iwhantmoney")==1)
			playerMoney = 30000000;
	}
	
	public virtual void  Main (){
	}
}
