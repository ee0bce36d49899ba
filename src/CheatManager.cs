using UnityEngine;

[System.Serializable]
public class CheatManager : MonoBehaviour
{
	/// <summary>
	/// The same test as endOfLevelTrigger.CheckIfAnyCheatIsOn: each cheat counts when stored as 1,
	/// except iwhanteverything, which counts at any value but 0.
	/// </summary>
	public static bool IsCheatOn()
	{
		return PlayerPrefs.GetInt("iamfast") == 1 || PlayerPrefs.GetInt("iamgod") == 1 || PlayerPrefs.GetInt("iwhanttokill") == 1 || PlayerPrefs.GetInt("idontreload") == 1 || PlayerPrefs.GetInt("iwhantmoney") == 1 || PlayerPrefs.GetInt("iwhantweapons") == 1 || PlayerPrefs.GetInt("iwhantitems") == 1 || PlayerPrefs.GetInt("iaminvisible") == 1 || PlayerPrefs.GetInt("iwhanteverything") != 0;
	}
}
