/*
 * ID_UPDAYE_PLAYEVER and ID_UPDAYE_PLAYER_TYPE_DATA both equal 3, so they cannot be told apart by
 * value.
 */
using Game.Info;

/// <summary>
/// 操作 (GameHandlerController) 的事件Id
/// </summary>
public enum GameEventId
{
    ID_UPDAYE_PLAYEVER = (int)EventName.EventName_PlayerType,
    ID_UPDAYE_PLAYER_TYPE_DATA = (int)EventName.EventName_PlayerType,
    ID_UPDAYE_ROCKET_SLIDER = (int)EventName.EventName_RefreshSelfPosition,
    ID_UPDAYE_ROTATION_CANNON_SET_CANNON_DIRECTION = 20,   // null -> BoomDriRotation
}
