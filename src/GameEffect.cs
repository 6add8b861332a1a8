/// <summary>
/// 特效名 (PoolEffect.DoSpawn)
/// </summary>
public static class GameEffect
{
    /// <summary>
    /// Values match the constant names exactly; callers pass the value, not the name.
    /// </summary>
    public const string Effect_Ladder_ArriveRocket = "Effect_Ladder_ArriveRocket";
    public const string UIEffect_Buffer = "UIEffect_Buffer";
}
