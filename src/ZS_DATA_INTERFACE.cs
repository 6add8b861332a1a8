public interface ZS_DATA_INTERFACE
{
    /// <summary>
    /// 数据模块名称
    /// </summary>
    string GetName();

    /// <summary>
    /// 注册事件
    /// </summary>
    void RegisterEvents(ZS_EVENT_MANAGER eventSystem);
}
