public interface ZS_EVENT_EXECUTE
{
    /// <summary>
    /// 事件执行
    /// </summary>
    void OperateEvent(ZS_EVENTDATA eventObject);
}
