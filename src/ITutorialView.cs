using UnityEngine;

public interface ITutorialView
{
    /// <summary>
    /// 界面根节点
    /// </summary>
    GameObject ViewRootObj { get; }
}
