/*
 * Connects the level-select UI object to the view system. ViewInit returns
 * GameLauncher.instance.LevelSelectUI with its ttbLevelSelectUIView. ViewOpen picks the page
 * holding the current level and marks LevelDM as selecting, and ViewClose clears that mark.
 */
using UnityEngine;

public class ttbLevelSelectViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    #region Datas
    private GameObject m_GameObject;
    private ttbLevelSelectUIView m_LevelSelectUIView;
    #endregion
    #region Implementation of LevelSelectUIViewModule

    public string GetName()
    {
        return "LevelSelectUIViewModule";
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventObj)
    {

    }

    public void ViewClose()
    {
        ModuleManager.GetGameDataModule().LevelDM.isSelectingLVL = false;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_GameObject = GameLauncher.instance.LevelSelectUI;
        m_LevelSelectUIView = m_GameObject.GetComponent<ttbLevelSelectUIView>();
        return m_GameObject;
    }

    public void ViewOpen()
    {

        LevelDataModule levelDataModule = ModuleManager.GetLevelDataModule();
        int currentLevelIndex = levelDataModule.GetCurrentLevelIndex();
        int pageButtonCount = m_LevelSelectUIView.GetPageButtonCount();
        // The current level index is taken as 1-based: with 12 buttons per page, level 12 gives
        // (11 / 12) + 1 = page 1 and level 13 gives page 2.
        var currentPage = ((currentLevelIndex - 1) / pageButtonCount) + 1;
        m_LevelSelectUIView.SetPage(currentPage);
        ModuleManager.GetGameDataModule().LevelDM.isSelectingLVL = true;

    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
    #endregion
}
