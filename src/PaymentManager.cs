/*
 * Lazily created singleton whose RestoreBuy asks Billing to restore purchases and logs how many
 * product ids come back.
 */
using UnityEngine;

/// <summary>
/// 恢复购买（交给商店的支付服务）
/// </summary>
public class PaymentManager
{
	private static PaymentManager ms_Instance = null;

	private PaymentManager()
	{
	}

	public static PaymentManager Instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new PaymentManager();
			}
			return ms_Instance;
		}
	}

	public void RestoreBuy()
	{
		Billing.Restore(OnRestored);
	}

	private void OnRestored(string[] productIDs)
	{
		Debug.Log("RestoreBuy: " + productIDs.Length + " product(s) restored");
	}
}
