/*
 * Registers the scene's modal dialog object as a view: ViewInit returns
 * GameLauncher.instance.ModelDialogUI, and opening needs no work because ttbModelDialogUIView.Show
 * fills in the content first.
 */
using UnityEngine;

public class ttbModelDialogUIViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    private GameObject m_GameObject;

    public string GetName()
    {
        return "ModelDialogUIViewModule";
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
        m_GameObject = GameLauncher.instance.ModelDialogUI;
        return m_GameObject;
    }

    public void ViewOpen()
    {
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
