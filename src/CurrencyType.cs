/// <summary>
/// 货币类型 (ViewTools.DoConsumption)
/// </summary>
public enum CurrencyType
{
    star,
    Diamonds,
    Rolepiece,
    Role,
    Christmas,
    fatiguePoint,
}
