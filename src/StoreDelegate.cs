/// <summary>
/// Callbacks for store outcomes: a purchase completed with its id, a cancellation, restored
/// purchases, or an error.
/// </summary>
public interface StoreDelegate
{
	void PurchaseCompleted(string purchaseId);

	void PurchaseCancelled();

	void RestoredPurchases();

	void Error(string error);
}
