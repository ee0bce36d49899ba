/*
 * Spawns the zombies around the player and coordinates them. Start loads saved kill counts and the
 * level index, which set zombieCount. It then sizes three parallel arrays, fills them with
 * randomly chosen prefabs placed at an x offset from the player, and starts a half-second poll
 * that passes an alert to every zombie. The pause methods walk the same arrays and also reach the
 * boss if one exists. The setters add to the kill counters, and SaveStats writes the counters to
 * PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class zombieManager : MonoBehaviour
{
	public bool zombieBigFight;

	public bool zombieAlertThemAll;

	public bool playerMakesNoice;

	/// <summary>
	/// Set from the parity of the saved level index: odd indexes give true and even ones give
	/// false. It stays true when no index is saved.
	/// </summary>
	private bool isDay = true;

	private float levelIndexF = 1f;

	private int levelIndexI = 1;

	/// <summary>
	/// Read from the "Level Index" key. At 46 no zombies spawn and the pause loops are skipped.
	/// </summary>
	private int levelIndex = 1;

	private int streetIndex = 1;

	public float randomNumber;

	public int zombieCount = 1;

	private int zombieCountToCheck = 1;

	private GameObject currentPlayer;

	private Vector3 zombieTempPos;

	/// <summary>
	/// Parallel arrays: entry i of each one refers to the same spawned zombie, and Start sizes all
	/// of them to zombieCount.
	/// </summary>
	private GameObject[] zombieArray;

	private Transform[] zombieTransformArray;

	private zombie[] zombieZombieArray;

	/// <summary>
	/// One loop counter shared by Start, the pause methods and PickInactiveZombie; each loop resets
	/// it to 0 first.
	/// </summary>
	private int index;

	private int randomZombie;

	private Transform cachedTransform;

	private Transform playerTransform;

	private GameObject bossGameObject;

	private int maxBossKilled;

	private int maxZombieKilled;

	/// <summary>
	/// Running totals loaded from PlayerPrefs and raised by SetBossKilled and SetZombieKilled.
	/// SaveStats compares them with the stored values.
	/// </summary>
	private int bossKilled;

	private int zombieKilled;

	private bool hordeFight;

	private int zombieRespawnDir;

	/// <summary>
	/// Gates every print call in this class.
	/// </summary>
	private bool Debug = true;

	public zombieManager()
	{
		this.zombieTempPos = new Vector3(0, 0, 0);
		this.randomZombie = 1;
		this.zombieRespawnDir = 1;
	}

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0);
		// Needs a scene object named "player"; its transform anchors every spawn position.
		this.currentPlayer = GameObject.Find("player");
		this.cachedTransform = this.transform;
		this.playerTransform = this.currentPlayer.transform;
		// Must run before the arrays are allocated, because it sets zombieCount.
		this.LoadZombieManagerStates();
		if (this.Debug)
		{
			print("LEVEL INDEX !!!!!!!!!!!!!!!!!!!!!!!!!! - " + this.levelIndex);
		}
		this.zombieArray = new GameObject[this.zombieCount];
		this.zombieTransformArray = new Transform[this.zombieCount];
		this.zombieZombieArray = new zombie[this.zombieCount];
		// At level index 46 the arrays are still allocated but hold only nulls, which is why the
		// pause methods check the same index.
		if (this.levelIndex != 46)
		{
			this.index = 0;
			while (this.index < this.zombieCount)
			{
				// Reseeds from real time on every pass, so the prefab choice follows the clock.
				UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 10000f);
				// The integer Range excludes its max, so this picks 1 to 12 and loads zombie1R to
				// zombie12R from Resources.
				this.randomZombie = (int)Mathf.Round(UnityEngine.Random.Range(1, 13));
				if (this.Debug)
				{
					print("Realtime Since Startup: " + Time.realtimeSinceStartup);
					print("RandomZombie: " + this.randomZombie);
				}
				this.zombieArray[this.index] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/zombies/zombie" + this.randomZombie + "R", typeof(GameObject)));
				this.zombieTransformArray[this.index] = this.zombieArray[this.index].transform;
				this.zombieZombieArray[this.index] = this.zombieArray[this.index].GetComponent(typeof(zombie)) as zombie;
				this.index++;
			}
			this.index = 0;
			while (this.index < this.zombieCount)
			{
				this.zombieTempPos = this.playerTransform.position;
				// Example: a player at (10, 0, 5) gives a spawn with y 21, x between 145 and 159,
				// and z between -55 and 55. z is set directly, not offset from the player.
				this.zombieTempPos.y += 21;
				this.zombieTempPos.x += UnityEngine.Random.Range(135, 150);
				this.zombieTempPos.z = UnityEngine.Random.Range(-55, 56);
				this.zombieTransformArray[this.index].position = this.zombieTempPos;
				this.index++;
			}
			// Runs at once and then every half second, so a raised alert flag reaches the zombies
			// within that interval.
			this.InvokeRepeating("PickInactiveZombie", 0, 0.5f);
		}
	}

	public virtual void SetZombieRespawnDir(int value)
	{
		this.zombieRespawnDir = value;
	}

	public virtual int GetZombieRespawnDir()
	{
		return this.zombieRespawnDir;
	}

	public virtual void PauseAllZombies()
	{
		if (this.levelIndex != 46)
		{
			this.index = 0;
			while (this.index < this.zombieCount)
			{
				this.zombieZombieArray[this.index].gamePaused = true;
				this.index++;
			}
		}
		// The boss exists only once InstantiateBoss has finished its two-second wait.
		if (this.bossGameObject != null)
		{
			boss bossScript = this.bossGameObject.GetComponent(typeof(boss)) as boss;
			bossScript.gamePaused = true;
		}
	}

	public virtual void UnPauseAllZombies()
	{
		if (this.levelIndex != 46)
		{
			this.index = 0;
			while (this.index < this.zombieCount)
			{
				this.zombieZombieArray[this.index].gamePaused = false;
				this.index++;
			}
		}
		if (this.bossGameObject != null)
		{
			boss bossScript = this.bossGameObject.GetComponent(typeof(boss)) as boss;
			bossScript.gamePaused = false;
		}
	}

	public virtual IEnumerator InstantiateBoss()
	{
		yield return new WaitForSeconds(2);
		this.bossGameObject = UnityEngine.Object.Instantiate(Resources.Load("prefabs/zombies/zbossR", typeof(GameObject))) as GameObject;
	}

	public virtual void SetHordeFight(bool value)
	{
		this.hordeFight = value;
	}

	public virtual bool GetHordeFight()
	{
		return this.hordeFight;
	}

	public virtual int GetZombieCount()
	{
		return this.zombieCount;
	}

	public virtual void SetZombieBigFight(bool bvalue)
	{
		this.zombieBigFight = bvalue;
	}

	public virtual bool GetZombieBigFight()
	{
		return this.zombieBigFight;
	}

	public virtual void PickInactiveZombie()
	{
		if (this.zombieAlertThemAll == true)
		{
			this.index = 0;
			while (this.index < this.zombieCount)
			{
				this.zombieZombieArray[this.index].playerSpotted = true;
				this.zombieZombieArray[this.index].zombieAlertThemAll = true;
				this.index++;
			}
		}
		// The alert flag is a one-shot request: each poll clears it whether or not it was set, so
		// raising it once is enough.
		this.zombieAlertThemAll = false;
	}

	public virtual void SetBossKilled(int value)
	{
		// Adds rather than assigns, so a caller passes 1 for each kill.
		this.bossKilled += value;
	}

	public virtual void SetZombieKilled(int value)
	{
		this.zombieKilled += value;
	}

	public virtual void LoadZombieManagerStates()
	{
		this.bossKilled = PlayerPrefs.GetInt("bossKilled");
		this.zombieKilled = PlayerPrefs.GetInt("zombieKilled");
		// Without this key, levelIndex keeps 1 and isDay stays true.
		if (PlayerPrefs.HasKey("Level Index") == true)
		{
			this.levelIndex = PlayerPrefs.GetInt("Level Index");
			this.levelIndexF = this.levelIndex * 0.5f;
			this.levelIndexI = (int)(this.levelIndex * 0.5f);
			// Example: index 3 gives 1.5 against 1, so day; index 4 gives 2 against 2, so night.
			if (this.levelIndexF > this.levelIndexI)
			{
				this.isDay = true;
			}
			else
			{
				this.isDay = false;
			}
		}
		if (this.Debug)
		{
			print("loadZombieStates");
		}
		// Both branches give 4, so day or night does not change how many zombies spawn.
		if (this.isDay)
		{
			this.zombieCount = 4;
		}
		else
		{
			this.zombieCount = 4;
		}
	}

	public virtual void OnApplicationQuit()
	{
	}

	/// <summary>
	/// The per-session keys are always written. Only when cheats are off do the lifetime totals
	/// add the kills made since those keys were last written; the max records update either way.
	/// </summary>
	public virtual void SaveStats()
	{
		// Read before being overwritten, so that only the kills since the last save are added to
		// the lifetime totals.
		int savedBossKilled = PlayerPrefs.GetInt("bossKilled");
		int savedZombieKilled = PlayerPrefs.GetInt("zombieKilled");
		PlayerPrefs.SetInt("bossKilled", this.bossKilled);
		PlayerPrefs.SetInt("zombieKilled", this.zombieKilled);
		if (!CheatManager.IsCheatOn())
		{
			int totalKilled = PlayerPrefs.GetInt("Boss Kill Count", 0);
			// Example: stored 10, current 15 and lifetime 100 make the lifetime total 105.
			PlayerPrefs.SetInt("Boss Kill Count", totalKilled + this.bossKilled - savedBossKilled);
			if (this.Debug)
			{
				print("Zombie Manager Bosses Killed:" + totalKilled + this.bossKilled);
			}
			totalKilled = PlayerPrefs.GetInt("Zombie Kill Count", 0);
			PlayerPrefs.SetInt("Zombie Kill Count", totalKilled + this.zombieKilled - savedZombieKilled);
			if (this.Debug)
			{
				print("Zombie Manager Zomies Killed:" + totalKilled + this.zombieKilled);
			}
		}
		else if (this.Debug)
		{
			print("CAN'T SAVE DATA!");
		}
		// GetInt returns 0 for a missing key, so the first positive count becomes the record.
		if (PlayerPrefs.GetInt("maxBossKilled") < this.bossKilled)
		{
			PlayerPrefs.SetInt("maxBossKilled", this.bossKilled);
		}
		if (PlayerPrefs.GetInt("maxZombieKilled") < this.zombieKilled)
		{
			PlayerPrefs.SetInt("maxZombieKilled", this.zombieKilled);
		}
	}

	public virtual void SaveCityBuilderState()
	{
	}

	public virtual void Main()
	{
	}
}
