// Stand-in for Dalmevan.Sauce.Internal.IPurchaseDelegate (the publisher's SDK): the callbacks of store start-up and purchases.
using UnityEngine.Purchasing;

namespace Dalmevan.Sauce.Internal
{
    public interface IPurchaseDelegate
    {
        void OnInitializeSuccess();
        void OnInitializeFailure(InitializationFailureReason reason);
        void OnPurchaseComplete(string productId);
        void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
    }
}
