/*
 * Adapts the scene's existing result UI object to the view system: ViewInit hands back
 * GameLauncher.instance.GameResultUI instead of instantiating a prefab, and each ViewOpen asks the
 * attached ttbGameResultUIView to refresh.
 */
using UnityEngine;

public class ttbGameResultUIViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    private GameObject m_GameObject;
    private ttbGameResultUIView m_GameResultUIView;

    public string GetName()
    {
        return "GameResultUIViewModule";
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
        m_GameObject = GameLauncher.instance.GameResultUI;
        m_GameResultUIView = m_GameObject.GetComponent<ttbGameResultUIView>();
        return m_GameObject;
    }

    public void ViewOpen()
    {
        //根据关卡结果进行相应显示
        m_GameResultUIView.RefreshData();
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
