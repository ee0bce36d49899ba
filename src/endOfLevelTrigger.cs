/*
 * Runs once, when the object named "player" enters the trigger. Unless a cheat flag is set, it
 * saves player, zombie, money/exp, weapon and inventory state. It then logs lifetime stats,
 * advances the stored level index and loads the next scene. Awake sets isDemo and allowSave from
 * PlayerPrefs. Start fetches the managers after a zero-second wait, so they exist only once that
 * first yield has passed. myInventory must be assigned in the inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[global::System.Serializable]
public class endOfLevelTrigger : MonoBehaviour
{
	private bool alreadyEntered;

	private bool isDemo;

	private bool allowSave;

	private zombieManager myZombieManager;

	private MoneyExpManager myMoneyExpManager;

	private weaponManager myWeaponManager;

	private int nextLevel;

	private player mPlayer;

	public PlayerInventoryItems myInventory;

	private bool DebugOn;

	public endOfLevelTrigger()
	{
		allowSave = true;
		// The default of 2 is overwritten from PlayerPrefs in OnTriggerEnter before it is used.
		nextLevel = 2;
	}

	public virtual void Awake()
	{
		// PlayerPrefs can only switch isDemo on here, never off.
		if (!isDemo && PlayerPrefs.GetInt("demoMode") == 1)
		{
			isDemo = true;
		}
		CheckIfAnyCheatIsOn();
	}

	public virtual IEnumerator Start()
	{
		// Yielding defers the lookups by a frame, so the named manager objects exist when they are
		// found.
		yield return new WaitForSeconds(0);
		myZombieManager = GameObject.Find("zombieManagerP").GetComponent(typeof(zombieManager)) as zombieManager;
		myMoneyExpManager = GameObject.Find("zMoneyExpManager").GetComponent(typeof(MoneyExpManager)) as MoneyExpManager;
		myWeaponManager = GameObject.Find("weaponManagerP").GetComponent(typeof(weaponManager)) as weaponManager;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!alreadyEntered && other.gameObject.name == "player")
		{
			// The flag is set before any work is done, so any later entry during the same run is
			// ignored.
			alreadyEntered = true;
			if (allowSave)
			{
				mPlayer = GameObject.Find("player").GetComponent(typeof(player)) as player;
				mPlayer.SavePlayerStates();
				myZombieManager.SaveStats();
				myMoneyExpManager.SaveMoneyExpState(mPlayer.GetPlayerIndex(), mPlayer.GetPlayerGotDamageInThisLevel());
				myWeaponManager.SaveWeaponStates();
				myInventory.SaveItemStates();
			}
			if (!CheatManager.IsCheatOn())
			{
				// Defaults to 1 when the key is missing, so the first completed level stores 2.
				int totalDays = PlayerPrefs.GetInt("Total Days Survived", 1);
				totalDays++;
				PlayerPrefs.SetInt("Total Days Survived", totalDays);
				Debug.Log("TOTAL DAYS SURVIVED: " + totalDays);
				int totalBosses = PlayerPrefs.GetInt("Boss Kill Count", 0);
				Debug.Log("TOTAL BOSSES KILLED: " + totalBosses);
				int totalZombies = PlayerPrefs.GetInt("Zombie Kill Count", 0);
				Debug.Log("TOTAL ZOMBIES KILLED: " + totalZombies);
				int totalCash = PlayerPrefs.GetInt("Total Money Earned", 0);
				Debug.Log("TOTAL MONEY EARNED: " + totalCash);
				int totalExp = PlayerPrefs.GetInt("Total EXP Earned", 0);
				Debug.Log("TOTAL EXP EARNED: " + totalExp);
			}
			// Example: a stored index of 45 becomes 46, is written back, and raises
			// maxLevelReached if that value was lower.
			nextLevel = PlayerPrefs.GetInt("Level Index") + 1;
			PlayerPrefs.SetInt("Level Index", nextLevel);
			if (PlayerPrefs.GetInt("maxLevelReached") < nextLevel)
			{
				PlayerPrefs.SetInt("maxLevelReached", nextLevel);
			}
			if (isDemo)
			{
				// Demo mode returns to scene 1 and resets the index to 1, discarding the increment
				// just made.
				Application.LoadLevel(1);
				PlayerPrefs.SetInt("Level Index", 1);
			}
			else if (PlayerPrefs.GetInt("Level Index") == 46)
			{
				// An index of exactly 46 goes to scene 10, anything above 46 to scene 5, and
				// anything below to scene 13.
				Application.LoadLevel(10);
			}
			else if (PlayerPrefs.GetInt("Level Index") > 46)
			{
				Application.LoadLevel(5);
			}
			else
			{
				Application.LoadLevel(13);
			}
		}
	}

	public virtual void CheckIfAnyCheatIsOn()
	{
		// Any listed key set to 1, or the last key set to any non-zero value, turns saving off for
		// this trigger.
		if (PlayerPrefs.GetInt("iamfast") == 1 || PlayerPrefs.GetInt("iamgod") == 1 || PlayerPrefs.GetInt("iwhanttokill") == 1 || PlayerPrefs.GetInt("idontreload") == 1 || PlayerPrefs.GetInt("iwhantmoney") == 1 || PlayerPrefs.GetInt("iwhantweapons") == 1 || PlayerPrefs.GetInt("iwhantitems") == 1 || PlayerPrefs.GetInt("iaminvisible") == 1 || PlayerPrefs.GetInt("iwhanteverything") != 0)
		{
			allowSave = false;
		}
		else
		{
			allowSave = true;
		}
		if (!allowSave)
		{
			// These messages are printed only when DebugOn is true.
			if (DebugOn)
			{
				print("A CHEAT IS ON, TOGGLE ALL CHEAT OFF IN ORDER TO SAVE HIGH SCORES!");
			}
		}
		else if (DebugOn)
		{
			print("NO CHEAT ON FOUND, YOU CAN SAVE HIGH SCORES!");
		}
	}

	public virtual void Main()
	{
	}
}
