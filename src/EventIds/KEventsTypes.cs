using Game.Info;

/// <summary>
/// EdgeController 的事件Id
/// </summary>
public enum KEventsTypes
{
    GAME = (int)EventName.EventName_OverType,
}
