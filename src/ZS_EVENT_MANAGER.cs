/*
 * Maps each event id to an ordered list of handlers. Registering a handler creates the list the
 * first time that id is used, distributing an event calls every handler for its id in registration
 * order, and removing a handler takes one handler out of the list. The nested EVENT constants give
 * the ids, each copied from a Game.Info.EventName value.
 */
using System.Collections.Generic;

public class ZS_EVENT_MANAGER : RegisterAble<int, List<ZS_EVENT_EXECUTE>>
{
    public ZS_EVENT_MANAGER()
    {

    }

    /// <summary>
    /// 向事件管理器中注册事件
    /// </summary>
    /// <param name="_eventId">事件Id</param>
    /// <param name="_eventExecute">事件执行对象</param>
    public void EventRegister(int _eventId,ZS_EVENT_EXECUTE _eventExecute)
    {
        List<ZS_EVENT_EXECUTE> temp = GetByKey(_eventId);
        // A null result is treated as meaning no handlers are registered for this id yet, so the
        // list is created and stored before the add.
        if (temp == null)
        {
            temp = new List<ZS_EVENT_EXECUTE>();
            Register(_eventId, temp);
        }
        // There is no duplicate check, so a handler registered twice for the same id runs twice on
        // every dispatch.
        temp.Add(_eventExecute);
    }

    /// <summary>
    /// 事件派发
    /// </summary>
    /// <param name="_eventdata">事件数据</param>
    public void EventDistribute(ZS_EVENTDATA _eventdata)
    {
        List<ZS_EVENT_EXECUTE> temp = GetByKey(_eventdata.m_eventId);
        if (temp != null)
        {
            // Handlers must not register or remove handlers for this same id while the loop runs,
            // because changing a List during foreach throws InvalidOperationException.
            foreach (ZS_EVENT_EXECUTE executeItem in temp)
            {
                executeItem.OperateEvent(_eventdata);
            }
        }
    }

    /// <summary>
    /// 移除事件对象
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="_eventExecute"></param>
    public void EventRemove(int eventId, ZS_EVENT_EXECUTE _eventExecute)
    {
        List<ZS_EVENT_EXECUTE> temp = GetByKey(eventId);
        if (temp != null)
        {
            // List.Remove drops only the first matching entry, and the list stays stored under the
            // id even if it becomes empty.
            temp.Remove(_eventExecute);
        }
    }

    /// <summary>
    /// PlayerController 的事件Id
    /// </summary>
    public static class EVENT
    {
        public const int SWITCHPLAYERTYPE = (int)Game.Info.EventName.EventName_PlayerType;
        public const int ARRIVEGOCANNON = (int)Game.Info.EventName.EventName_ZSBoomAbstract;
        public const int CAMERASIZEEXPEND = (int)Game.Info.EventName.EventName_CameraSizeType;
        public const int GAME_JOYSTICKENABLE = (int)Game.Info.EventName.EventName_Action;
        public const int SETCAMERATYPE = (int)Game.Info.EventName.EventName_CameraType;
        public const int REFRESHLAST = (int)Game.Info.EventName.EventName_ArriveCannon;
    }
}
