/*
 * Store variant with no platform billing behind it: each purchase, cancel and restore call logs a
 * message and then hands off to Store, which forwards the event to its depositButton callback.
 * Error forwards without logging here.
 */
using System;
using UnityEngine;

[Serializable]
public class AndroidStore : Store
{
	public AndroidStore()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void OnDisable()
	{
	}

	public override void AttemptPurchase(string purchaseId)
	{
		UnityEngine.Debug.Log("Attempting To Purchase " + purchaseId);
		base.AttemptPurchase(purchaseId);
	}

	public override void CompletePurchase(string purchaseId)
	{
		UnityEngine.Debug.Log("Completed Purchase " + purchaseId);
		base.CompletePurchase(purchaseId);
	}

	public override void CancelPurchase()
	{
		UnityEngine.Debug.Log("Cancelled!");
		base.CancelPurchase();
	}

	public override void Restore()
	{
		UnityEngine.Debug.Log("Restored Purchases");
		base.Restore();
	}

	public override void Error(string e)
	{
		base.Error(e);
	}
}
