using UnityEngine;

/// <summary>
/// On the child "zombieStreetTriggers" of each street. When the player enters, zombies respawn
/// along the way this street runs: 1 along +x, 2 along +z, 3 along -z.
/// </summary>
[System.Serializable]
public class ZombieTriggerStreet : MonoBehaviour
{
	// 0 main street, 1 StreetA, 2 StreetB, as StreetBuilder gives them.
	private int streetIndex;

	public virtual void SetStreetIndex(int value)
	{
		streetIndex = value;
	}

	/// <summary>
	/// A street runs along its local +x. StreetBuilder turns a side street -90 degrees about y
	/// (its +x becomes +z), +90 (-z), or 0 when it goes straight on (+x), so the way is read from
	/// this transform rather than from the index.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "player")
		{
			zombieManager myZombieManager = GameObject.Find("zombieManagerP").GetComponent(typeof(zombieManager)) as zombieManager;
			Vector3 streetWay = transform.right;
			if (streetWay.z > 0.5f)
				myZombieManager.SetZombieRespawnDir(2);
			else if (streetWay.z < -0.5f)
				myZombieManager.SetZombieRespawnDir(3);
			else
				myZombieManager.SetZombieRespawnDir(1);
		}
	}
}
