// Stand-in for Unity IAP (UnityEngine.Purchasing): the reasons a purchase fails.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction
    }
}
