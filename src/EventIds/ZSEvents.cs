/// <summary>
/// ViewTools 的事件Id
/// </summary>
public static class ZSEvents
{
    public const int RefreshViewUI = 21;                // int 星星总数 -> GameDataModule.SetStarCount
    public const int RefreshDiamondViewUI = 23;         // int 钻石总数 -> GameEvent.DIAMOND_COUNT
    public const int DoRefreshBuyRoleSkin = 35;         // int 皮肤Id
}
