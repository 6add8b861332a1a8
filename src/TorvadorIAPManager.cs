/*
 * Lazily created singleton that starts a purchase through Billing.Purchase. When the callback
 * fires, it packs the result into a PurchaseData, logs the reason for a failure, and passes the
 * data to the caller's PurchaseEvent.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 应用内购买（交给商店的支付服务）
/// </summary>
public class TorvadorIAPManager
{
	private static TorvadorIAPManager ms_Instance = null;

	private TorvadorIAPManager()
	{
	}

	public static TorvadorIAPManager Instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new TorvadorIAPManager();
			}
			return ms_Instance;
		}
	}

	public void BuyProductID(string productID, PurchaseEvent onPurchaseFinish)
	{
		Billing.Purchase(productID, delegate(bool paid, PurchaseFailureReason reason, string receipt)
		{
			PurchaseData purchaseData = new PurchaseData();
			purchaseData.ProductID = productID;
			purchaseData.Success = paid;
			purchaseData.FailureReason = reason;
			purchaseData.Receipt = receipt;
			if (!paid)
			{
				Debug.Log(string.Format("Purchase failed, ID: {0}, reason: {1}", productID, reason));
			}
			// The callback may be null; the purchase still runs.
			if (onPurchaseFinish != null)
			{
				onPurchaseFinish(purchaseData);
			}
		});
	}
}
