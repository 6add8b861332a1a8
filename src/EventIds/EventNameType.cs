/// <summary>
/// ObstacleBase, ObstacleGold 的事件Id: 消息事件 (EventNameList) 与 ZS_EVENT_MANAGER 事件
/// </summary>
public enum EventNameType
{
    e_PausePlayer = (int)EventNameList.e_PausePlayer,
    On_Refresh_SpeedSlow = (int)EventNameList.On_Refresh_SpeedSlow,
    e_GetSttarPoint = 8,                                // int 本局星星 -> GameDataModule.GoldCount
    e_GetReturnSttarPoint = 21,                         // int 星星总数 -> GameDataModule.SetStarCount
    e_WaftingScoreEvent = GameEvent.ADD_WAFTING_SCORE,
}
