// Stand-in for the app store's billing service: no store is reached here, so every purchase answers
// unpaid (failed, with a failure reason) and a restore finds nothing. The store's answer is the one
// replaceable member: a test may put a paying store in its place; no start or setting does.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public static class Billing
{
    // (product id, onResult(paid, failure reason when unpaid, receipt when paid))
    public static Action<string, Action<bool, PurchaseFailureReason, string>> Store = Unpaid;

    static void Unpaid(string productId, Action<bool, PurchaseFailureReason, string> onResult)
    {
        Debug.Log("Billing purchase: " + productId + " unpaid");
        onResult(false, PurchaseFailureReason.PaymentDeclined, string.Empty);
    }

    public static void Purchase(string productId, Action<bool, PurchaseFailureReason, string> onResult)
    {
        Store(productId, onResult);
    }

    // onResult(product ids restored): none, the store is not reached.
    public static void Restore(Action<string[]> onResult)
    {
        Debug.Log("Billing restore: nothing to restore");
        onResult(new string[0]);
    }
}
