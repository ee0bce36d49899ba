/*
 * Adds an AndroidStore to this object at Awake and keeps hasStore false, so HasStore reports no
 * store.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreController : MonoBehaviour
{
	private bool hasStore = false;

	public StoreController()
	{
	}

	public virtual void Awake()
	{
		UnityEngine.Debug.Log("Android No Has Store!");
		gameObject.AddComponent(typeof(AndroidStore));
		UnityEngine.Debug.Log("Change hasStore = false to hasStore = true to enable the store!");
		hasStore = false;
	}

	public virtual bool HasStore()
	{
		return hasStore;
	}
}
