/// <summary>
/// Buff 类型
/// </summary>
public enum BuffType
{
    NON,
    doubleGold,
    doubleScore,
    shield,
    Shield,
    sprint,
    Line,
    NewCannon,
    SlowTime,
    JumpCannon1,
    JumpCannon3,
}
