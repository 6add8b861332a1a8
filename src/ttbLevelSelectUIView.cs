/*
 * Runs the paged level-select screen. Awake counts the buttons under buttonTable, which sets both
 * the page size and the page count over MAX_LEVEL_NUMBER levels. SetPage shows or hides the
 * arrows, rebinds every button to its level through RefreshData and updates the page label. A
 * button click stores the chosen level and enters it, optionally after the CustomspassViewModule
 * prompt. m_PageButtonResponseEvent blocks the page and back buttons during a page switch.
 */
using System.Collections.Generic;
using UnityEngine;

public class ttbLevelSelectUIView : MonoBehaviour
{
    #region Datas
    private List<ttbLevelSelectButton> buttonList;
    private int m_PageButtonCount = 1;
    private int m_CurrentPage = 1;
    private int m_MaxPageNumber = 1;
    private const int MAX_LEVEL_NUMBER = 1200;
    public UITable buttonTable;
    public UILabel pageTipLabel;
    public UIButton previousPageButton;
    public UIButton nextPageButton;
    private bool m_PageButtonResponseEvent = true;
    #endregion

    public int GetPageButtonCount()
    {
        return m_PageButtonCount;
    }

    private void Awake()
    {
        List<Transform> effList = buttonTable.GetChildList();
        int mButtonCount = effList.Count;
        m_PageButtonCount = mButtonCount;
        buttonList = new List<ttbLevelSelectButton>(mButtonCount);
        for (int i = 0; i < effList.Count; i++)
        {
            ttbLevelSelectButton obj = effList[i].GetComponent<ttbLevelSelectButton>();
            buttonList.Add(obj);
        }
        // Integer division drops a partial last page: 1200 levels over 20 buttons give 60 pages,
        // over 7 buttons 171. No buttons under the table makes this divide by zero.
        m_MaxPageNumber = MAX_LEVEL_NUMBER / m_PageButtonCount;
    }

    public void SetPage(int pageNumber)
    {
        // An out-of-range page is only logged; the code below still uses it.
        if (pageNumber < 1 || pageNumber > m_MaxPageNumber)
        {
            Debug.LogError("非法的PageNumber： " + pageNumber);
        }
        m_CurrentPage = pageNumber;
        previousPageButton.gameObject.SetActive(m_CurrentPage > 1);
        nextPageButton.gameObject.SetActive(m_CurrentPage < m_MaxPageNumber);

        RefreshData();
        pageTipLabel.text = string.Format("{0}/{1}", m_CurrentPage, m_MaxPageNumber);
        m_PageButtonResponseEvent = true;
    }

    private void RefreshData()
    {
        LevelDataModule levelDataModule = ModuleManager.GetLevelDataModule();

        int currentLevel = levelDataModule.GetCurrentLevelIndex();

        for (int i = 0, buttonCount = m_PageButtonCount; i < buttonCount; i++)
        {
            var button = buttonList[i];

            // The chapter split below cancels out, so levelID is always levelIndex + 1: with 12
            // buttons on page 2, button 3 has levelIndex 15, cid 2 and levelID 12 + 4 = 16.
            int levelIndex = (m_PageButtonCount * (m_CurrentPage - 1)) + i;
            int cid = (levelIndex / 12) + 1;
            int levelID = ((cid - 1) * 12) + ((levelIndex % 12) + 1);

            LevelDataElement levelData = ModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(levelID);
            // Buttons whose level has no data keep their previous binding and state.
            if (levelData != null)
            {
                button.DoInit(levelData);
                // Old handlers are cleared so a click fires only for the level bound on this page.
                button.button.onClick.Clear();
                button.button.onClick.Add(new EventDelegate(new EventDelegate.Callback(() =>
                {
                    OnLevelSelectButtonClick(string.Format("{0}|{1}", 1, levelID));
                })));

                // The marker is set only when a level with index levelID + 1 exists, and then
                // overrides the one DoInit set from GetNextLevelID.
                LevelDataElement actData = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).LevelDM.chapterDic[1].listLevel.Find(
                   vt => vt.data.index == levelID + 1);
                 if(actData !=null)
                 button.activeFlag.SetActive(currentLevel == levelID);
            }
        }
    }

    private void OnLevelSelectButtonClick(object o)
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");

        ModuleManager.GetLevelDataModule().SaveClickLevel();
        ModuleManager.GetGameDataModule().LevelDM.isSelectingLVL = false;
        // The argument is the "chapter|level" string built in RefreshData; int.Parse throws if
        // either part is not a number.
        string[] strList = o.ToString().Split('|');
        int chapterid = int.Parse(strList[0]);
        int levelId = int.Parse(strList[1]);

        LevelDataModule levelDataModule = ModuleManager.GetLevelDataModule();

        levelDataModule.curChapter = chapterid;
        ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(levelId);
        // The clicked level is stored as current either way; with isOpenCustomspass on, the view
        // closes and the level is entered only if the prompt's callback reports true.
        if (GameLauncher.instance.isOpenCustomspass)
        {
            CustomspassViewModule.Show((result) =>
            {
                if (result)
                {
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("LevelSelectUIViewModule");
                    ttbGameController.Instance.EnterLevel(o.ToString());
                }
            }, levelId
                );
        }
        else
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("LevelSelectUIViewModule");
            ttbGameController.Instance.EnterLevel(o.ToString());
        }

    }

    public void OnPreviousPageButtonClick()
    {
        if (m_PageButtonResponseEvent)
        {
            if (m_CurrentPage > 1)
            {
                // The flag is cleared before the switch, and SetPage sets it back at its end.
                m_PageButtonResponseEvent = false;
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
                m_CurrentPage--;
                SetPage(m_CurrentPage);
            }
        }
    }

    public void OnNextPageButtonClick()
    {
        if (m_PageButtonResponseEvent)
        {
            if (m_CurrentPage < m_MaxPageNumber)
            {
                m_PageButtonResponseEvent = false;
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
                m_CurrentPage++;
                SetPage(m_CurrentPage);
            }
        }
    }

    public void OnBackButtonClick()
    {
        if (m_PageButtonResponseEvent)
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("HomeUIViewModule");
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("LevelSelectUIViewModule");
        }
    }
}
