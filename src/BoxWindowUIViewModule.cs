/*
 * Shows a one-button message box whose text comes from the static ViewTools.boxWindowText.
 * ViewInit builds the box from its prefab and wires the OK button, and ViewOpen fills the label
 * each time the box opens. Pressing OK asks the view system to close the view under the name
 * GetName returns, and ViewClose then raises OnCloseBoxWindow with true so other code can react.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoxWindowUIViewModule : ZS_VIEW_INTERFACE,ILanguage,ZS_EVENT_EXECUTE
{
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;
    private GameObject BoxWindowUI_Window_BtnOK;
    private UILabel BoxWindowUI_Window_Text;

    public string GetName()
    {
        return "UIBoxWindowView";
    }
    public GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    LocalModels.LocalModelManager localModelM
    {
        get
        {
            return ZS_Entity<LocalModels.LocalModelManager>.GetEntity();
        }
    }


    public void ViewDestory()
    {

    }
    public GameObject ViewInit()
    {
        m_gameobject = UnityEngine.Object.Instantiate<GameObject>(LoadController.Load<GameObject>("GamePrefab/UIView/UIBoxWindowView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        // Indexing the name map throws KeyNotFoundException if the prefab has no child with this
        // exact name, so a renamed prefab child must be renamed here too.
        BoxWindowUI_Window_BtnOK = m_gameobjectDic["BoxWindowUI_Window_BtnOK"];
        UIEventListener.Get(BoxWindowUI_Window_BtnOK.gameObject).onClick = OnClickOkButton;

        BoxWindowUI_Window_Text = m_gameobjectDic["BoxWindowUI_Window_Text"].GetComponent<UILabel>();
        return m_gameobject;
    }
    public void ViewOpen()
    {
        // The stored text may hold a literal backslash followed by n; replacing that pair with a
        // real newline lets the label break lines, so a stored A\nB shows A and B on two lines.
        BoxWindowUI_Window_Text.text = ViewTools.boxWindowText.Replace("\\n", "\n");
    }
    public void ViewClose()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnCloseBoxWindow,true);
    }
    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {

    }
    public void OperateEvent(ZS_EVENTDATA eventObject)
    {

    }

    void OnClickOkButton(GameObject obj)
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
    }

    public void OnLanguageChange()
    {

    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
