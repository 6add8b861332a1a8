/*
 * Fans each EventDispatcher event out to a list of IEventObject receivers. RegistrarObject
 * subscribes one dispatcher handler per event name on first use and adds receivers to that name's
 * list. OnTrigger wraps the event id and data in a ZS_EVENTDATA for each receiver in turn.
 */
using System.Collections.Generic;

/// <summary>
/// 把 EventDispatcher 的消息事件转给注册的对象 (IEventObject.OnTriggerEvent, 参数为 ZS_EVENTDATA)
/// </summary>
public class EventRegistrar
{
    private static EventRegistrar m_builder = null;

    private Dictionary<EventNameList, List<IEventObject>> m_objects = new Dictionary<EventNameList, List<IEventObject>>();

    public static EventRegistrar Builder
    {
        get
        {
            if (m_builder == null)
                m_builder = new EventRegistrar();

            return m_builder;
        }
    }

    /// <summary>
    /// 注册对象, 每个事件只向 EventDispatcher 注册一次
    /// </summary>
    public void RegistrarObject(EventNameList eventName, IEventObject eventObject)
    {
        List<IEventObject> temp;
        if (!m_objects.TryGetValue(eventName, out temp))
        {
            temp = new List<IEventObject>();
            m_objects.Add(eventName, temp);
            // The handler stays subscribed even after the list empties, because RemoveObject only
            // drops receivers.
            EventDispatcher.Instance.AddListenerTrigger(eventName, delegate (object data) { OnTrigger(eventName, data); });
        }
        // An object added twice is called twice for each event.
        temp.Add(eventObject);
    }

    /// <summary>
    /// 移除对象
    /// </summary>
    public void RemoveObject(EventNameList eventName, IEventObject eventObject)
    {
        List<IEventObject> temp;
        if (m_objects.TryGetValue(eventName, out temp))
        {
            temp.Remove(eventObject);
        }
    }

    private void OnTrigger(EventNameList eventName, object data)
    {
        // Iterates over a copy, so a receiver can register or remove objects during its call
        // without breaking the loop.
        foreach (IEventObject item in m_objects[eventName].ToArray())
        {
            if (item is UnityEngine.Object && (UnityEngine.Object)item == null)
                continue; // 已销毁的对象
            item.OnTriggerEvent(new ZS_EVENTDATA((int)eventName, data));
        }
    }
}
