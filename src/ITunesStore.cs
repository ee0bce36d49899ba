/*
 * Drives purchases through the StoreKit plugin and reports the outcome through Store's callbacks.
 * Start must run first, since it wires StoreKitManager events: successful purchases reach
 * CompletePurchase, while cancellations, failures and status notices go out through Error.
 * AttemptPurchase checks that payments are allowed, requests product data and buys one unit.
 * Restore replays saved transactions one by one in a coroutine and ends with Store's restore
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ITunesStore : Store
{
	public ITunesStore()
	{
	}

	public virtual void Start()
	{
		StoreKitManager.purchaseSuccessful += new StoreKitManager.ProductPurchasedEventHandler(ITunesCompletePurchase);
		StoreKitManager.purchaseCancelled += new StoreKitManager.StoreKitErrorEventHandler(ITunesPurchaseCancelled);
		StoreKitManager.purchaseFailed += new StoreKitManager.StoreKitErrorEventHandler(this.Error);
		StoreKitManager.receiptValidationFailed += new StoreKitManager.StoreKitErrorEventHandler(this.Error);
		// The raw validation response string is passed on as an error message.
		StoreKitManager.receiptValidationRawResponseReceived += new StoreKitManager.StoreKitStringEventHandler(this.Error);
		StoreKitManager.receiptValidationSuccessful += new StoreKitManager.ValidateReceiptSuccessfulEventHandler(ITunesValidationSuccess);
		StoreKitManager.productListRequestFailed += new StoreKitManager.StoreKitErrorEventHandler(this.Error);
		StoreKitManager.restoreTransactionsFailed += new StoreKitManager.StoreKitErrorEventHandler(this.Error);
		StoreKitManager.receiptValidationSuccessful += new StoreKitManager.ValidateReceiptSuccessfulEventHandler(ITunesValidationSuccess);
		StoreKitManager.restoreTransactionsFinished += new StoreKitManager.StoreKitEmptyEventHandler(ItunesTransactionsFinished);
	}

	public virtual void OnDisable()
	{
		StoreKitManager.purchaseSuccessful -= new StoreKitManager.ProductPurchasedEventHandler(ITunesCompletePurchase);
	}

	public override void AttemptPurchase(string purchaseId)
	{
		bool canMakePurchases = StoreKitBinding.canMakePayments();
		if (!canMakePurchases)
		{
			// Reported as an error without calling base.AttemptPurchase, so no purchase is logged
			// or started.
			base.Error("Unable To Make Purchases!");
		}
		else
		{
			UnityEngine.Debug.Log("StoreKit canMakePayments: " + canMakePurchases);
			StoreKitBinding.requestProductData(purchaseId);
			UnityEngine.Debug.Log("Attempting Purchase Of : " + purchaseId);
			base.AttemptPurchase(purchaseId);
			StoreKitBinding.purchaseProduct(purchaseId, 1);
		}
	}

	public override void CompletePurchase(string purchaseId)
	{
		UnityEngine.Debug.Log("Purchase Completed!");
		base.CompletePurchase(purchaseId);
	}

	public override void Restore()
	{
		StartCoroutine(SlowRestore(1));
	}

	public virtual IEnumerator SlowRestore(float delay)
	{
		StoreKitBinding.restoreCompletedTransactions();
		UnityEngine.Debug.Log("Restoring...");
		// The saved list is read right after the restore request, within the same frame.
		List<StoreKitTransaction> transactionList = StoreKitBinding.getAllSavedTransactions();
		for (int x = 0; x < transactionList.Count; x++)
		{
			if (transactionList == null || transactionList[x] == null)
			{
				continue;
			}
			UnityEngine.Debug.Log(x + " / " + transactionList.Count);
			UnityEngine.Debug.Log("Restoring Purchase " + transactionList[x].productIdentifier);
			CompletePurchase(transactionList[x].productIdentifier);
			// Each restored product waits delay seconds before the next one. With three
			// transactions and the one-second delay from Restore, the final restore callback comes
			// about three seconds later.
			yield return new UnityEngine.WaitForSeconds(delay);
		}
		UnityEngine.Debug.Log("Super Restore...");
		// Calls Store.Restore rather than Restore, since this class's Restore would start another
		// SlowRestore.
		BaseRestore();
	}

	public override void Error(string e)
	{
		base.Error(e);
	}

	public virtual void ITunesCompletePurchase(string purchaseId, string receipt, int number)
	{
		// The receipt and count from StoreKit are not used; only the product id is completed.
		CompletePurchase(purchaseId);
	}

	public virtual void ITunesPurchaseCancelled(string error)
	{
		Error("CANCELLED: " + error);
	}

	public virtual void ITunesValidationSuccess()
	{
		Error("VALIDATION SUCCEEDED!");
	}

	public virtual void ItunesTransactionsFinished()
	{
		Error("TRANSACTIONS FINISHED!");
	}

	internal void BaseRestore()
	{
		base.Restore();
	}
}
