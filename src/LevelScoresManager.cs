/*
 * Fills the end-of-day results screen from values saved in PlayerPrefs. Unless CheatManager
 * reports cheats on, it also submits four lifetime totals as Heyzap scores, each with its own
 * display text.
 */
using System;

[Serializable]
public class LevelScoresManager : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUIText myDay;
	public UnityEngine.GUIText myZombies;
	public UnityEngine.GUIText myBosses;
	public UnityEngine.GUIText myAliveReward;
	public UnityEngine.GUIText myNoHitReward;
	public UnityEngine.GUIText myTotalMoney;
	public WebController webController;

	public virtual void Awake()
	{
		// Shows the stored level index minus one, so a stored 5 displays 4. Concatenating
		// string.Empty turns the numbers into text.
		myDay.text = UnityEngine.PlayerPrefs.GetInt("Level Index") - 1 + string.Empty;
		myZombies.text = UnityEngine.PlayerPrefs.GetInt("zombieKilled") + string.Empty;
		myBosses.text = UnityEngine.PlayerPrefs.GetInt("bossKilled") + string.Empty;
		string profileName = string.Empty;
		if (UnityEngine.PlayerPrefs.HasKey("Profile Name"))
		{
			profileName = UnityEngine.PlayerPrefs.GetString("Profile Name");
		}
		string profileEmail = string.Empty;
		if (UnityEngine.PlayerPrefs.HasKey("Profile Email"))
		{
			profileEmail = UnityEngine.PlayerPrefs.GetString("Profile Email");
		}
		string profileZip = string.Empty;
		if (UnityEngine.PlayerPrefs.HasKey("Profile Zip"))
		{
			profileZip = UnityEngine.PlayerPrefs.GetString("Profile Zip");
		}
		// When the keys are missing, lifetime totals default to 1 day and to 0 for the rest.
		int totalDays = UnityEngine.PlayerPrefs.GetInt("Total Days Survived", 1);
		int totalBosses = UnityEngine.PlayerPrefs.GetInt("Boss Kill Count", 0);
		int totalZombies = UnityEngine.PlayerPrefs.GetInt("Zombie Kill Count", 0);
		int totalCash = UnityEngine.PlayerPrefs.GetInt("Total Money Earned", 0);
		if (!CheatManager.IsCheatOn())
		{
			HeyzapLib.load("YOUR_HEYZAP_APP_ID");
			HeyzapLib.submitScore(string.Empty + totalZombies, totalZombies + " kills", "tvR");
			HeyzapLib.submitScore(string.Empty + totalDays, totalDays + " Days", "tv8");
			HeyzapLib.submitScore(string.Empty + totalBosses, totalBosses + " kills", "tv9");
			HeyzapLib.submitScore(string.Empty + totalCash, "$" + totalCash, "tv7");
		}
		// Only one reward label is filled: the no-hit one when PlayerReward is 1, otherwise the
		// alive one. playerIndex 2 shows double the amounts.
		if (UnityEngine.PlayerPrefs.GetInt("playerIndex") != 2)
		{
			if (UnityEngine.PlayerPrefs.GetInt("PlayerReward") == 1)
			{
				myNoHitReward.text = "$15000";
			}
			else
			{
				myAliveReward.text = "$5000";
			}
		}
		else if (UnityEngine.PlayerPrefs.GetInt("PlayerReward") == 1)
		{
			myNoHitReward.text = "$30000";
		}
		else
		{
			myAliveReward.text = "$10000";
		}
		// Shows the money balance as stored; the reward amounts above are text only and are not
		// added here.
		myTotalMoney.text = "$" + UnityEngine.PlayerPrefs.GetInt("playerMoney") + string.Empty;
	}

	public virtual void Main()
	{
	}
}
