/*
 * Shows a short text prompt that closes itself. ViewInit builds the prefab and finds its label
 * once; each ViewOpen copies the static con text into that label, starts a two-second close timer
 * and plays the open tween. Callers set con before opening the view.
 */
using System.Collections.Generic;
using KEngine;
using UnityEngine;
using System.Collections;

public class PromptViewModule : ZS_VIEW_INTERFACE,ILanguage,ZS_EVENT_EXECUTE
{

    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UILabel titleLabel;
    /// <summary>
    /// Text shown on the next ViewOpen. It is static, so every instance shares it, and it is read
    /// only at open time.
    /// </summary>
    public static string con;

    private TweenElement tweenEle;

    public void ViewDestory()
    {
        
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIPromptUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);

        titleLabel = m_gameobjectDic["Label"].GetComponent<UILabel>();

        return m_gameObject;
    }

    public string GetName()
    {
        return ViewNames.PromptUI;
    }

    public void ViewOpen()
    {
        titleLabel.text = con;
        // The old Prompt coroutine is removed first, so a repeat open restarts the two-second
        // countdown instead of leaving an earlier timer running.
        ZS_CorController.RemoveCoroutine(ZS_CoroutineType.Prompt);
        ZS_CorController.CoroutineInit(ZS_CoroutineType.Prompt, ToCloseSelf());

        tweenEle = ViewTools.PlayTweenElement(tweenEle, m_gameObject.transform, TweentriggerType.NON, 0);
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

    private IEnumerator ToCloseSelf()
    {
        // After two seconds the view closes itself through the view system, using the name from
        // GetName.
        yield return new WaitForSeconds(2F);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
    }

    public void OnLanguageChange(LanguageType languageType)
    {

    }
}
