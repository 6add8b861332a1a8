/*
 * Routes named events to callbacks through one shared instance that keeps two separate channels,
 * UI and trigger, each a dictionary from event name to a combined delegate. Public add and remove
 * methods pick the channel and pass to private helpers that add a handler to that entry or take
 * one out. Invoke methods check the channel's switch, then call every combined handler at once
 * with the payload. Invoking one channel never reaches handlers registered on the other, so
 * listeners must remove themselves through the channel they subscribed on.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// 回调类型
/// </summary>
public enum RSEventType
{
    eUIEvent,       
    eTriggerEvent,  
}

public class EventDispatcher
{
    public static bool EnableLog = false;
    /// <summary>
    /// Created along with the class; the constructor is private, so every public method runs on
    /// this one instance.
    /// </summary>
    public static EventDispatcher Instance = new EventDispatcher();
    public delegate void EventHandler(object data);             //回调函数委托
    /// <summary>
    /// The constructor creates both inner dictionaries, so indexing by either enum value never
    /// misses; a name with no listeners has no key at all.
    /// </summary>
    private Dictionary<RSEventType, Dictionary<EventNameList, EventHandler>> eventList = new Dictionary<RSEventType, Dictionary<EventNameList, EventHandler>>();
    /// <summary>
    /// The switches gate only invocation; adding and removing still work while a channel is off,
    /// and events sent in that time are dropped, not queued.
    /// </summary>
    public bool EnableEventUI { get; set; }                     //开关：UI事件激活
    public bool EnableEventTrigger { get; set; }                //开关：消息事件激活
    private EventDispatcher()
    {
        eventList.Add(RSEventType.eUIEvent, new Dictionary<EventNameList, EventHandler>());
        eventList.Add(RSEventType.eTriggerEvent, new Dictionary<EventNameList, EventHandler>());
        EnableEventUI = true;
        EnableEventTrigger = true;
    }
    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="eventType">事件类型</param>
    /// <param name="eventName">事件名</param>
    /// <param name="handler">回调函数</param>
    private void AddEventListener(RSEventType eventType, EventNameList eventName, EventHandler handler)
    {
        // Adding the same handler twice puts it in the delegate twice, so it runs twice per event
        // and needs two removals.
        if (eventList[eventType].ContainsKey(eventName))
        {
            eventList[eventType][eventName] += handler;
        }
        else
        {
            eventList[eventType].Add(eventName, handler);
        }
    }
    /// <summary>
    /// 注销事件
    /// </summary>
    /// <param name="eventType">事件类型</param>
    /// <param name="eventName">事件名</param>
    /// <param name="handler">回调函数</param>
    private void RemoveEventListener(RSEventType eventType, EventNameList eventName, EventHandler handler)
    {
        if (eventList[eventType].ContainsKey(eventName))
        {
            eventList[eventType][eventName] -= handler;
            // Subtracting a handler that was never added leaves the delegate unchanged; once the
            // last one goes, the entry is removed and invocation finds no listeners.
            if (eventList[eventType][eventName] == null)
            {
                eventList[eventType].Remove(eventName);
            }
        }
    }
    /// <summary>
    /// 注销某一个事件的全部回调函数
    /// </summary>
    /// <param name="eventType">事件类型</param>
    /// <param name="eventName">事件名</param>
    private void RemoveEventListenerAll(RSEventType eventType, EventNameList eventName)
    {
        if (eventList[eventType].ContainsKey(eventName))
        {
            eventList[eventType].Remove(eventName);
        }
    }
    /// <summary>
    /// 事件分发
    /// </summary>
    /// <param name="eventType">事件类型</param>
    /// <param name="eventName">事件名</param>
    /// <param name="data">回调参数</param>
    /// <returns></returns>
    private Boolean InvokeEvent(RSEventType eventType, EventNameList eventName, object data)
    {
        if (eventList[eventType].ContainsKey(eventName))
        {
            // Handlers run synchronously in the order they were added; an exception in one stops
            // the rest and propagates to whoever sent the event.
            eventList[eventType][eventName](data);
            if (EnableLog)
            {
                Debug.Log("EventDistribute Success:" + eventName);
            }
            // Neither public invoke method passes this result on to its caller.
            return true;
        }
        else
        {
            if (EnableLog)
            { 
            Debug.Log("EventDistribute Failed:" + eventName); 
            }
            return false;
        }
    }
    #region 监听
    /// <summary>
    /// 注册UI事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="handler">回调函数</param>
    public void AddListenerUI(EventNameList eventName, EventHandler handler)
    {
        AddEventListener(RSEventType.eUIEvent, eventName, handler);
    }
    /// <summary>
    /// 注销UI事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="handler">回调函数</param>
    public void RemoveListenerUI(EventNameList eventName, EventHandler handler)
    {
        RemoveEventListener(RSEventType.eUIEvent, eventName, handler);
    }
    /// <summary>
    /// 注销UI某一事件消息的全部回调函数
    /// </summary>
    /// <param name="eventName">事件名</param>
    public void RemoveListenerUIAll(EventNameList eventName)
    {
        RemoveEventListenerAll(RSEventType.eUIEvent, eventName);
    }
    /// <summary>
    /// 注册消息事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="handler">回调函数</param>
    public void AddListenerTrigger(EventNameList eventName, EventHandler handler)
    {
        AddEventListener(RSEventType.eTriggerEvent, eventName, handler);
    }
    /// <summary>
    /// 注销消息事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="handler">回调函数</param>
    public void RemoveListenerTrigger(EventNameList eventName, EventHandler handler)
    {
        RemoveEventListener(RSEventType.eTriggerEvent, eventName, handler);
    }
    /// <summary>
    /// 注销消息某一事件消息的全部回调函数
    /// </summary>
    /// <param name="eventName">事件名</param>
    public void RemoveListenerTriggerAll(EventNameList eventName)
    {
        RemoveEventListenerAll(RSEventType.eTriggerEvent, eventName);
    }
    #endregion
    #region 分发
    /// <summary>
    /// 发送UI事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="data">回调参数</param>
    public void InvokeUI(EventNameList eventName, object data)
    {
        if (EnableEventUI)
        {
            InvokeEvent(RSEventType.eUIEvent, eventName, data);
        }
    }
    /// <summary>
    /// 发送消息事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="data">回调参数</param>
    public void InvokeTrigger(EventNameList eventName, object data = null)
    {
        // Unlike the UI variant, the payload here defaults to null.
        if (EnableEventTrigger)
        {
            InvokeEvent(RSEventType.eTriggerEvent, eventName, data);
        }
    }
    #endregion
}
