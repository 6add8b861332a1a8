/*
 * Adapts the scene's existing home UI object to the view system: ViewInit returns
 * GameLauncher.instance.homeUI with its ttbHomeUIView, and each ViewOpen refreshes that view and
 * starts the background music.
 */
using UnityEngine;

public class ttbHomeUIViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    private GameObject m_GameObject;
    private ttbHomeUIView m_HomeUIView;

    public string GetName()
    {
        return "HomeUIViewModule";
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventObj)
    {
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_GameObject = GameLauncher.instance.homeUI;
        m_HomeUIView = m_GameObject.GetComponent<ttbHomeUIView>();
        return m_GameObject;
    }

    public void ViewOpen()
    {
        m_HomeUIView.RefreshData();
        ZS_AudioController.Instantiate().PlayBackgroundMusic();
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
