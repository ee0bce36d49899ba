using System.Collections;
using UnityEngine;

/// <summary>
/// Starts and ends the boss horde fight, on the object named "zThemeManagerBossHordeTrigger".
/// Its coroutines are run on this object, so they outlive the trigger and the boss that start them.
/// </summary>
[System.Serializable]
public class themeManager : MonoBehaviour
{
	private zombieManager myZombieManager;

	public virtual void Start()
	{
		myZombieManager = GameObject.Find("zombieManagerP").GetComponent(typeof(zombieManager)) as zombieManager;
	}

	/// <summary>
	/// Every zombie joins the hunt at once, and the boss comes in after the manager's 2 s wait.
	/// </summary>
	public virtual IEnumerator SpawnBoss()
	{
		myZombieManager.SetHordeFight(true);
		myZombieManager.SetZombieBigFight(true);
		yield return StartCoroutine(myZombieManager.InstantiateBoss());
	}

	public virtual IEnumerator StopBossFight(float secs)
	{
		yield return new WaitForSeconds(secs);
		myZombieManager.SetHordeFight(false);
		myZombieManager.SetZombieBigFight(false);
	}
}
