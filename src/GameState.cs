/*
 * The gameplay state of the state machine. On enter it builds the game controller once, subscribes
 * this object to the game event ids on the shared event manager and the controller's handlers to
 * EventDispatcher triggers, then opens the warning view and one main view chosen by the launcher's
 * UI system. Events reaching OperateEvent are passed to the controller. On exit the controller's
 * local data is destroyed and every subscription made on enter is removed.
 */
using UnityEngine;

public class GameState :ZS_STATE_MACHINE ,ZS_EVENT_EXECUTE
{
    /// <summary>
    /// Built on the first enter and kept afterwards; exit calls DestroyLocal but leaves the
    /// reference set, so entering again reuses the same controller object.
    /// </summary>
    private ZSController m_gameController;
    public GameState()
    {
    }
    public ZSController GetGameController
    {
        get
        {
            return m_gameController;
        }
    }
    public override void StateMachineEnter()
    {
        if (m_gameController == null)
        {
            // This must run before EventRegister, because the dispatcher hooks there are skipped
            // while the controller is null.
            m_gameController = ZSController.Builder();
        }

        EventRegister();

        // The warning view opens first, then exactly one main view.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.WarningViewModule);
        // The SkinChange UI system opens the view named HomeUIViewModule; any other value opens
        // the game start view.
        if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("HomeUIViewModule");
        }
        else
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
        }

    }
    public override void StateMachineExit()
    {
        // Guards against an exit before any enter has built the controller.
        if (m_gameController != null)
        {
            m_gameController.DestroyLocal();
        }

        EventRemove();
    }
    public override string StateMachineName()
    {
        return StateNames.GAME;
    }
    /// <summary>
    /// EventRemove must list the same ids; an id registered here but not removed there keeps this
    /// state receiving that event after exit.
    /// </summary>
    private void EventRegister()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_GAME_START, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_GAME_PAUSE, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_GAME_CONTINUE, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_GAME_OVER, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_GAME_EXIT, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_SCORE_ADD, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_SCORE_REMOVE, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_HP_ADD, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_HP_REMOVE, this);

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_EVENTDEBUG, this);

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_SHOWRESULT, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_ENTERNEXT, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_ENTERCHAPTER, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_RESULT_ANI, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_ARRIVED_LADDER_TARGET, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_CELBRATE, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_REGISTER_SAFE_ANIMATION, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(EVENT_REGISTER.EVENT_IN_SAFE_CHECH, this);

        // These triggers call the controller's methods directly, bypassing OperateEvent.
        if (m_gameController != null)
        {
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ArriveLadderTarget, m_gameController.e_ArriveLadderTarget);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_EnterChapterLvl, m_gameController.OnEnterChapterLVL);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_LevelEnding, m_gameController.On_LevelEnding);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_CreateLevelMap, m_gameController.On_CreateLevelMap);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_UpdateAllCount, m_gameController.e_UpdateAllCount);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnPlayerDeath, m_gameController.OnPlayerDeath);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_PlayerEMISSION, m_gameController.e_PlayerEMISSION);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshSafeAnimation, m_gameController.On_RefreshSafeAnimation);
        }
    }
    /// <summary>
    /// Mirrors EventRegister id for id and trigger for trigger.
    /// </summary>
    private void EventRemove()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_GAME_START, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_GAME_PAUSE, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_GAME_CONTINUE, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_GAME_OVER, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_GAME_EXIT, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_SCORE_ADD, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_SCORE_REMOVE, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_HP_ADD, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_HP_REMOVE, this);

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_EVENTDEBUG, this);

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_SHOWRESULT, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_ENTERNEXT, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_ENTERCHAPTER, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_RESULT_ANI, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_ARRIVED_LADDER_TARGET, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_CELBRATE, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_REGISTER_SAFE_ANIMATION, this);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRemove(EVENT_REGISTER.EVENT_IN_SAFE_CHECH, this);

        if (m_gameController != null)
        {
            // Each removal builds a new delegate from the same method; C# delegates compare equal
            // by target and method, so it matches the one added as long as m_gameController is
            // still the same object.
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_ArriveLadderTarget, m_gameController.e_ArriveLadderTarget);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_EnterChapterLvl, m_gameController.OnEnterChapterLVL);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_LevelEnding, m_gameController.On_LevelEnding);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_CreateLevelMap, m_gameController.On_CreateLevelMap);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_UpdateAllCount, m_gameController.e_UpdateAllCount);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnPlayerDeath, m_gameController.OnPlayerDeath);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_PlayerEMISSION, m_gameController.e_PlayerEMISSION);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_RefreshSafeAnimation, m_gameController.On_RefreshSafeAnimation);
        }
    }
    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        // Events that arrive before a controller exists are dropped.
        if (m_gameController == null)
            return;

        m_gameController.OperateEvent(eventObject);
    }
}
