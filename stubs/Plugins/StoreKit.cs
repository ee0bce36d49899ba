// Stand-in for the StoreKit app-store plug-in (StoreKitManager, StoreKitBinding, StoreKitTransaction).
// It answers unpaid: no payments can be made and no purchase completes, unless a test's own call says
// otherwise (PaymentsAllowedByTest, SavedTransactionsForTest, or raising an event).
using System.Collections.Generic;

public class StoreKitTransaction
{
	public string productIdentifier;
}

public static class StoreKitManager
{
	public delegate void ProductPurchasedEventHandler(string productIdentifier, string receipt, int quantity);
	public delegate void StoreKitErrorEventHandler(string error);
	public delegate void StoreKitStringEventHandler(string text);
	public delegate void ValidateReceiptSuccessfulEventHandler();
	public delegate void StoreKitEmptyEventHandler();

	public static event ProductPurchasedEventHandler purchaseSuccessful;
	public static event StoreKitErrorEventHandler purchaseCancelled;
	public static event StoreKitErrorEventHandler purchaseFailed;
	public static event StoreKitErrorEventHandler receiptValidationFailed;
	public static event StoreKitStringEventHandler receiptValidationRawResponseReceived;
	public static event ValidateReceiptSuccessfulEventHandler receiptValidationSuccessful;
	public static event StoreKitErrorEventHandler productListRequestFailed;
	public static event StoreKitErrorEventHandler restoreTransactionsFailed;
	public static event StoreKitEmptyEventHandler restoreTransactionsFinished;

	/// <summary>For a test: the store reports a completed purchase, as the device's store would.</summary>
	public static void RaisePurchaseSuccessful(string productIdentifier, string receipt, int quantity) =>
		purchaseSuccessful?.Invoke(productIdentifier, receipt, quantity);
	/// <summary>For a test: the store reports a cancelled purchase.</summary>
	public static void RaisePurchaseCancelled(string error) => purchaseCancelled?.Invoke(error);

	/// <summary>Forgets every handler, as a new app start would.</summary>
	public static void Reset()
	{
		purchaseSuccessful = null; purchaseCancelled = null; purchaseFailed = null; receiptValidationFailed = null;
		receiptValidationRawResponseReceived = null; receiptValidationSuccessful = null; productListRequestFailed = null;
		restoreTransactionsFailed = null; restoreTransactionsFinished = null;
	}
}

public static class StoreKitBinding
{
	/// <summary>Unpaid: false unless a test sets it.</summary>
	public static bool PaymentsAllowedByTest;
	/// <summary>Only what a test put here.</summary>
	public static readonly List<StoreKitTransaction> SavedTransactionsForTest = new List<StoreKitTransaction>();
	public static readonly List<string> Requests = new List<string>();

	public static bool canMakePayments() => PaymentsAllowedByTest;
	public static void requestProductData(string productIdentifier) => Requests.Add("requestProductData " + productIdentifier);
	public static void purchaseProduct(string productIdentifier, int quantity) => Requests.Add("purchaseProduct " + productIdentifier + " " + quantity);
	public static void restoreCompletedTransactions() => Requests.Add("restoreCompletedTransactions");
	public static List<StoreKitTransaction> getAllSavedTransactions() => new List<StoreKitTransaction>(SavedTransactionsForTest);
}
