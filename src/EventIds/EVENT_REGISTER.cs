/*
 * Each id is taken from an EventName member rather than written as a number, so changing a value
 * in EventName changes it here. The names on the two sides differ: GAME_PAUSE takes
 * EventName_Action, 11, which EventName notes carries a bool.
 */
using Game.Info;

/// <summary>
/// GameState 注册的事件Id, 全部转给 ZSController.OperateEvent, 所以它们就是 EventName 的各个Id
/// </summary>
public static class EVENT_REGISTER
{
    public const int EVENT_REGISTER_GAME_START = (int)EventName.EventName_GameType;
    public const int EVENT_REGISTER_GAME_PAUSE = (int)EventName.EventName_Action;
    public const int EVENT_REGISTER_GAME_CONTINUE = (int)EventName.EventName_PlayerType;
    public const int EVENT_REGISTER_GAME_OVER = (int)EventName.EventName_OverType;
    public const int EVENT_REGISTER_GAME_EXIT = (int)EventName.EventName_ChangeTheme;
    public const int EVENT_REGISTER_SCORE_ADD = (int)EventName.EventName_AllCount;
    /// <summary>
    /// SCORE_REMOVE is 28, which EventName notes is sent together with 4.
    /// </summary>
    public const int EVENT_REGISTER_SCORE_REMOVE = (int)EventName.EventName_ArriveCannon;
    public const int EVENT_REGISTER_HP_ADD = (int)EventName.EventName_RefreshRoleUnlock;
    public const int EVENT_REGISTER_HP_REMOVE = (int)EventName.EventName_makeSingleRoleUnlock;
    public const int EVENT_REGISTER_EVENTDEBUG = (int)EventName.EventName_Bomb;
    public const int EVENT_REGISTER_SHOWRESULT = (int)EventName.EventName_CameraSizeType;
    public const int EVENT_REGISTER_ENTERNEXT = (int)EventName.EventName_ZSBoomAbstract;
    public const int EVENT_REGISTER_ENTERCHAPTER = (int)EventName.EventName_CaeateMap;
    public const int EVENT_REGISTER_RESULT_ANI = (int)EventName.EventName_CameraType;
    public const int EVENT_REGISTER_ARRIVED_LADDER_TARGET = (int)EventName.EventName_RefreshRoleNextPosition;
    public const int EVENT_REGISTER_CELBRATE = (int)EventName.EventName_OpenChestRefreshRoleState;
    public const int EVENT_REGISTER_SAFE_ANIMATION = (int)EventName.EventName_RefreshSelfPosition;
    /// <summary>
    /// The only number written out. 29 is not an EventName member, whose values jump from 19 to 28.
    /// </summary>
    public const int EVENT_IN_SAFE_CHECH = 29;
}
