using Game.Info;

/// <summary>
/// GameStartViewModule 的事件Id
/// </summary>
public enum ZS_EVENTS_ENUM
{
    CHANGE_GAME_TYPE = (int)EventName.EventName_GameType,
    CHANGE_PLAYER_TYPE = (int)EventName.EventName_PlayerType,
    REQUEST_UNLOCK_ROLE = (int)EventName.EventName_RefreshRoleUnlock,                  // int 角色Id -> ZSController: ResolveRole
    REFRESHVIEW_STATE_FROM_GIFPACK_SYSTEM = (int)EventName.EventName_OpenChestRefreshRoleState, // 19
    STAR_CHANGER = 21,                  // int 星星总数 -> GameDataModule.SetStarCount
    LANGUAGECHANGE = 24,
    AddStarByVideo = 26,                // int 星星总数, TipsUIViewModule 发送 26
    REFRESHVIEW_STATE_TO_UNLOCK = 30,   // Gift_Sheet1, EventTypeEnum.UnselectedRole
    REFRESHVIEW_STATE_TO_LOCK = 31,     // Gift_Sheet1, EventTypeEnum.SelectLockedRole
    REFRESHVIEW_STATE_TO_UNLOCKED = 32, // Gift_Sheet1, EventTypeEnum.SelectRole
    UPDATE_PROCESS_TO_LOCK = 33,
    STAR_REWARD_REQUEST = 34,
}
