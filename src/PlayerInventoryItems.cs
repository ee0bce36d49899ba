using UnityEngine;

/// <summary>
/// Keeps the item quantities the shop saved (itemsQt0..itemsQt12) through a level, and writes them
/// back under the same keys when the level ends.
/// </summary>
[System.Serializable]
public class PlayerInventoryItems : MonoBehaviour
{
	private int[] itemsQt = new int[12 + 1];

	public virtual void Awake()
	{
		for (int i = 0; i < itemsQt.Length; i++)
			itemsQt[i] = PlayerPrefs.GetInt("itemsQt" + i);
	}

	public virtual void SaveItemStates()
	{
		for (int i = 0; i < itemsQt.Length; i++)
			PlayerPrefs.SetInt("itemsQt" + i, itemsQt[i]);
	}
}
