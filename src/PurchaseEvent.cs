/// <summary>
/// 购买结束回调
/// </summary>
public delegate void PurchaseEvent(PurchaseData data);
