using Game.Info;

/// <summary>
/// ReportViewModule 的事件Id
/// </summary>
public enum ZS_EVENT_ID
{
    START_GAME = (int)EventName.EventName_GameType,
    CHANGE_CAMERA_SIZE = (int)EventName.EventName_CameraSizeType,
    STOP_LEVEL_TIME = 6,                // null, 重新开始前 -> GameDataModule 6 清空本局计数
    OPEN_PACKAGE = (int)EventName.EventName_OpenChestRefreshRoleState, // null, 19
    INCREASE_STAR = 21,                 // int 星星总数 -> GameDataModule.SetStarCount
    SETSTAR = 22,                       // null -> SL_Define.SL_EVENT_TYPE.EVENT_RefreshStar
    LANGUAGE_CHANGE = 24,
}
