using Game.Info;

/// <summary>
/// PlayViewModule 的事件Id
/// </summary>
public static class GameEvent
{
    public const int GAME_CONTRROLER = (int)EventName.EventName_PlayerType;
    public const int GAME_SCORE_UPDATE = (int)EventName.EventName_AllCount;
    public const int STAR_COUNT = 21;                   // int 星星总数
    public const int DIAMOND_COUNT = 23;                // int 钻石总数
    public const int ADD_WAFTING_SCORE = 27;            // WaftingScoreData
}
