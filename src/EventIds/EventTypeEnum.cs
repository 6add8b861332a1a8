/// <summary>
/// RoleScript 的事件Id (参数 Gift_Sheet1), 由 GameStartViewModule 接收
/// </summary>
public enum EventTypeEnum
{
    SelectRole = (int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_UNLOCKED,
    UnselectedRole = (int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_UNLOCK,
    SelectLockedRole = (int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_LOCK,
}
