using UnityEngine;

/// <summary>
/// One thing for sale in the shop. Category 1 is a consumable that stacks in quantity; any other
/// category is a weapon.
/// </summary>
[System.Serializable]
public class Item : MonoBehaviour
{
	public int category;
	public float price;
	public int quantity;
	public string named = "";
	public string description = "";
}
