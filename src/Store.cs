/*
 * Base store that turns purchase events into calls on a depositButton found at Awake or given
 * through SetDelegate. Every forward is skipped when no callback is set, and AttemptPurchase only
 * logs.
 */
using System;
using UnityEngine;

[Serializable]
public class Store : MonoBehaviour
{
	private depositButton callBack = null;

	public Store()
	{
	}

	public virtual void Awake()
	{
		// An object named b8Deposit must exist, since Find returns null otherwise and GetComponent
		// would then throw.
		callBack = UnityEngine.GameObject.Find("b8Deposit").GetComponent<depositButton>();
	}

	public virtual void AttemptPurchase(string purchaseId)
	{
		UnityEngine.Debug.Log("Attempting To Purchase" + purchaseId);
	}

	public virtual void CompletePurchase(string purchaseId)
	{
		UnityEngine.Debug.Log("Purchased!");
		if (!(callBack == null))
		{
			callBack.PurchaseCompleted(purchaseId);
		}
	}

	public virtual void CancelPurchase()
	{
		UnityEngine.Debug.Log("Cancelled!");
		if (!(callBack == null))
		{
			callBack.PurchaseCancelled();
		}
	}

	public virtual void Restore()
	{
		UnityEngine.Debug.Log("Restoring...");
		if (!(callBack == null))
		{
			callBack.RestoredPurchases();
		}
	}

	public virtual void Error(string error)
	{
		UnityEngine.Debug.Log("Error:" + error);
		if (!(callBack == null))
		{
			callBack.Error(error);
		}
	}

	public virtual void SetDelegate(StoreDelegate del)
	{
		// Delegates of any other type throw InvalidCastException here.
		callBack = (depositButton)del;
	}
}
