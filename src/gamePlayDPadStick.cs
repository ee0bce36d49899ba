/*
 * Caches the GUIQuadObj on the same object in Awake; Start and Main do nothing.
 */
using UnityEngine;

[global::System.Serializable]
public class gamePlayDPadStick : MonoBehaviour
{
	private GUIQuadObj myGuiObj;

	public virtual void Awake()
	{
		myGuiObj = gameObject.GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
