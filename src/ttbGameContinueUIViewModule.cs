/*
 * Connects the scene's continue panel to the view system. ViewInit takes the existing
 * GameContinueUI object instead of instantiating one, ViewOpen refreshes the cost label, and
 * ViewClose stops sound. GetName must match the strings passed to CloseView elsewhere.
 */
using UnityEngine;

public class ttbGameContinueUIViewModule : ZS_VIEW_INTERFACE,ILanguage,ZS_EVENT_EXECUTE
{
    public string GetName()
    {
        return "GameContinueUIViewModule";
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {}

    public void RegisterEvents(ZS_EVENT_MANAGER eventObj)
    {}

    public void ViewClose()
    {
        ZS_AudioController.Instantiate().StopSound();
    }

    public void ViewDestory()
    {}

    private GameObject m_GameObject;
    private ttbGameContinueUIView m_GameContinueUIView;
    public GameObject ViewInit()
    {
        m_GameObject = GameLauncher.instance.GameContinueUI;
        m_GameContinueUIView = m_GameObject.GetComponent<ttbGameContinueUIView>();
        return m_GameObject;
    }

    public void ViewOpen()
    {
        m_GameContinueUIView.RefreshData();
    }

    public void OnLanguageChange(LanguageType languageType)
    {}
}
