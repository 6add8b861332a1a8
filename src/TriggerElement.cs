/*
 * Turns physics trigger entries into trigger-channel events that carry the entering Collider,
 * filtered by its tag, its name, both or neither, depending on the chosen mode.
 */
using UnityEngine;

public class TriggerElement : MonoBehaviour
{
    /// <summary>
    /// 触发模式
    /// </summary>
    public RSTriggerMode triggerMode;
    /// <summary>
    /// 响应事件
    /// </summary>
    public EventNameList eventID;
    /// <summary>
    /// TAG限制
    /// </summary>
    public string TagLimit = string.Empty;
    /// <summary>
    /// NAME限制
    /// </summary>
    public string NameLimit = string.Empty;

    private void OnTriggerEnter(Collider collider)
    {
        switch (triggerMode)
        {
            case RSTriggerMode.None:
                TriggerNone(collider);
                break;
            case RSTriggerMode.OnlyTag:
                TriggerOnlyTag(collider);
                break;
            case RSTriggerMode.OnlyName:
                TriggerOnlyName(collider);
                break;
            case RSTriggerMode.TagAndName:
                TriggerTagAndName(collider);
                break;
        }
    }
    //无限制
    void TriggerNone(Collider collider)
    {
        EventDispatcher.Instance.InvokeTrigger(eventID, collider);
    }
    //触发TAG
    void TriggerOnlyTag(Collider collider)
    {
        // TagAndName below compares the tag string directly instead of calling CompareTag.
        if (collider.CompareTag(TagLimit))
        {
            EventDispatcher.Instance.InvokeTrigger(eventID, collider);
        }
    }
    //触发名称
    void TriggerOnlyName(Collider collider)
    {
        // Matches the GameObject name exactly and case-sensitively, so instances that carry a
        // "(Clone)" suffix do not match.
        if (collider.name == NameLimit)
        {
            EventDispatcher.Instance.InvokeTrigger(eventID, collider);
        }
    }
    //同时满足TAG和名称限制
    void TriggerTagAndName(Collider collider)
    {
        // Both limits must match at once, so a wrong name blocks even a collider with the right
        // tag.
        if (collider.tag == TagLimit && collider.name == NameLimit)
        {
            EventDispatcher.Instance.InvokeTrigger(eventID, collider);
        }
    }

}
