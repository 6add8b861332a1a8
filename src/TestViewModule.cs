/*
 * Creates a view from the score UI prefab and indexes its child objects, and reports the ladder
 * view name. Opening, closing, events and language changes do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    GameObject m_gameobject = null;

    Dictionary<string, GameObject> m_gameobjectDic = null;

    public TestViewModule()
    {

    }

    public string GetName()
    {
        // The name returned is the ladder name, not one derived from this class.
        return ViewNames.LadderUI;
    }

    public void ViewDestory()
    {

    }

    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIScoreUIView")) as GameObject;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        return m_gameobject;
    }

    public void ViewOpen()
    {
    }

    public void ViewClose()
    {
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {

    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    public void OnLanguageChange()
    {

    }

    public void OnLanguageChange(LanguageType languageType)
    {

    }

}
