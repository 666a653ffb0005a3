// Stand-in for UnityEngine.Purchasing.InitializationFailureReason (Unity IAP): why the store failed to start.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown,
    }
}
