using Game.Info;

/// <summary>
/// Buff 的事件Id
/// </summary>
public enum ZS_EVENT_CHANNEL
{
    IN_GAME = (int)EventName.EventName_PlayerType,
}
