/*
 * Plain purchase result record; FailureReason uses the Unity Purchasing enum.
 */
using UnityEngine.Purchasing;

/// <summary>
/// 一次购买的结果
/// </summary>
public class PurchaseData
{
	public string ProductID;

	public bool Success;

	public PurchaseFailureReason FailureReason;

	public string Receipt;
}
