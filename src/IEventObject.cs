public interface IEventObject
{
    /// <summary>
    /// EventRegistrar 转发的消息事件, mValue 为 ZS_EVENTDATA
    /// </summary>
    void OnTriggerEvent(object mValue);
}
