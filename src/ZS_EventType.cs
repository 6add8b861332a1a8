using Game.Info;

/// <summary>
/// RespawnViewModule 的事件Id
/// </summary>
public static class ZS_EventType
{
    public const int StartGame = (int)EventName.EventName_CameraSizeType;
}
