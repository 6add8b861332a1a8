// Stand-in for the app store's billing service: no store is reached here, so every purchase answers
// unpaid (failed, with a failure reason) and a restore finds nothing. Only tests set TestPays, which
// makes a purchase answer paid.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public static class Billing
{
    // Set only by tests.
    public static bool TestPays;

    // onResult(paid, failure reason when unpaid, receipt when paid)
    public static void Purchase(string productId, Action<bool, PurchaseFailureReason, string> onResult)
    {
        Debug.Log("Billing purchase: " + productId + (TestPays ? " paid" : " unpaid"));
        if (TestPays)
        {
            onResult(true, PurchaseFailureReason.PaymentDeclined, "receipt:" + productId);
        }
        else
        {
            onResult(false, PurchaseFailureReason.PaymentDeclined, string.Empty);
        }
    }

    // onResult(product ids restored): none, the store is not reached.
    public static void Restore(Action<string[]> onResult)
    {
        Debug.Log("Billing restore: nothing to restore");
        onResult(new string[0]);
    }
}
