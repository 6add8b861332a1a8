/*
 * Cannon event ids taken from other enums: 3, 11 and 20, the last one through GameEventId.
 */
using Game.Info;

/// <summary>
/// 炮台的事件Id
/// </summary>
public enum ZS_EVENTTYPE
{
    PLAYER_ACTION_UPDATE = (int)EventName.EventName_PlayerType,
    BOARD_WATER_STATE = (int)EventName.EventName_Action,
    GUIZE_CLICK_ACTION = (int)GameEventId.ID_UPDAYE_ROTATION_CANNON_SET_CANNON_DIRECTION,
}
