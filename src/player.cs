using UnityEngine;

/// <summary>
/// The player's energy, its pain sound and its firing state, on the object named "player".
/// Energy is saved by SavePlayerStates at the end of a level and read back on the next one.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class player : MonoBehaviour
{
	public weaponManager myWeaponM;
	public int playerTopEnergy = 100;
	private int playerEnergy;
	private bool playerGotDamageInThisLevel;

	/// <summary>
	/// Level 1 starts at full energy, as weaponManager starts it with the default weapons; later
	/// levels carry on with the energy saved at the end of the last one.
	/// </summary>
	public virtual void Awake()
	{
		if (PlayerPrefs.GetInt("Level Index") < 2)
			playerEnergy = playerTopEnergy;
		else
			playerEnergy = PlayerPrefs.GetInt("playerEnergy", playerTopEnergy);
	}

	/// <summary>
	/// The character menu also has a "player" but no weapon manager, so myWeaponM stays null there.
	/// </summary>
	public virtual void Start()
	{
		GameObject weaponManagerObj = GameObject.Find("weaponManagerP");
		if (weaponManagerObj != null)
			myWeaponM = weaponManagerObj.GetComponent(typeof(weaponManager)) as weaponManager;
	}

	public virtual int GetPlayerIndex()
	{
		return PlayerPrefs.GetInt("playerIndex");
	}

	public virtual int GetPlayerEnergy()
	{
		return playerEnergy;
	}

	public virtual int GetPlayerTopEnergy()
	{
		return playerTopEnergy;
	}

	/// <summary>
	/// Energy may fall below zero; zombies and the boss stop attacking once it does.
	/// </summary>
	public virtual void DamagePlayer(int damage)
	{
		playerEnergy = playerEnergy - damage;
		playerGotDamageInThisLevel = true;
	}

	public virtual bool GetPlayerGotDamageInThisLevel()
	{
		return playerGotDamageInThisLevel;
	}

	public virtual void PlayPainSounds()
	{
		audio.Play();
	}

	public virtual bool GetPlayerIsFiring()
	{
		return Input.GetButton("Fire1");
	}

	public virtual void SavePlayerStates()
	{
		PlayerPrefs.SetInt("playerEnergy", playerEnergy);
	}
}
