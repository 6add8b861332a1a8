using UnityEngine;

public interface ZS_VIEW_INTERFACE
{
    /// <summary>
    /// 界面名称
    /// </summary>
    string GetName();

    /// <summary>
    /// 注册事件
    /// </summary>
    void RegisterEvents(ZS_EVENT_MANAGER eventSystem);

    /// <summary>
    /// 初始化界面, 返回界面根节点
    /// </summary>
    GameObject ViewInit();

    void ViewOpen();

    void ViewClose();

    void ViewDestory();
}
