/*
 * Walks the player through a tutorial item one step per StartTutorial call. Each step points an
 * arrow at a named object inside another view and can show a dialog bubble. SetTutorialItem must
 * be called first to set the item and reset the step index to zero. To draw the target above the
 * mask, it is moved to layer 13 and given a UIPanel one depth above this view. The next call
 * restores the layer and removes any panel that was added. When the steps run out, game time
 * resumes, the item is marked complete and the tutorial is closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    public GameObject mGameObject;
    Dictionary<string, GameObject> mGameobjectDic;

    UISprite picArrow;
    UISprite picRole;
    UISprite picDialogBg;
    UILabel lblText;
    UILabel lblTitle;
    UIButton btnMask;
    TweenPosition twnArrowPos;
    GameObject groupDialogBg;
    GameObject pao1;
    GameObject pao2;

    public TutorialViewModule()
    {
    }

    public string GetName()
    {
        return ViewNames.TutorialViewModule;
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {
    }

    /// <summary>
    ///页面初始化
    /// </summary>
    public GameObject ViewInit()
    {
        mGameObject = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UITutorialUIView")) as GameObject;
        mGameobjectDic = ViewTools.collectAllGameObjects(mGameObject);
        btnMask = mGameobjectDic["TutorialUI_picMask"].GetComponent<UIButton>();
        picArrow = mGameobjectDic["TutorialUI_picArrow"].GetComponent<UISprite>();
        twnArrowPos = mGameobjectDic["TutorialUI_picArrow"].GetComponent<TweenPosition>();
        picRole = mGameobjectDic["TutorialUI_picRole"].GetComponent<UISprite>();
        picDialogBg = mGameobjectDic["TutorialUI_picDialogBg"].GetComponent<UISprite>();
        lblText = mGameobjectDic["TutorialUI_lblText"].GetComponent<UILabel>();
        lblTitle = mGameobjectDic["TutorialUI_lblTitle"].GetComponent<UILabel>();
        groupDialogBg = mGameobjectDic["TutorialUI_GroupDialogBg"].gameObject;
        // Clicks on the mask call test, whose body is empty.
        mGameobjectDic["TutorialUI_picMask"].GetComponent<UIButton>().onClick.Add(new EventDelegate(test));
        pao1 = mGameobjectDic["TutorialUI_picDialogPao1"];
        pao2 = mGameobjectDic["TutorialUI_picDialogPao2"];
        return mGameObject;
    }

    public TutorialManager.TutorialItem tutorialItem;

    int tutorialIndex;

    GameObject pointToTarget;
    /// <summary>
    /// The target's original layer and whether its UIPanel was added here, so the next step can
    /// undo both changes.
    /// </summary>
    int poinToTargetLayer;
    bool pointToTargetPanelAdded;

    public void SetTutorialItem(TutorialManager.TutorialItem item)
    {
        this.tutorialItem = item;
        tutorialIndex = 0;
    }

    /// <summary>
    /// Restores the previous target first, then either finishes or shows step tutorialIndex.
    /// endAction runs only when no steps remain.
    /// </summary>
    public void StartTutorial(Action endAction = null)
    {
        groupDialogBg.SetActive(false);

        //上一个目标重置设置
        if (pointToTarget != null)
        {
            NGUITools.SetLayer(pointToTarget.gameObject, poinToTargetLayer);
            if (pointToTargetPanelAdded && pointToTarget.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(pointToTarget.GetComponent<UIPanel>());
            }
        }

        if (tutorialIndex >= tutorialItem.stepList.Count)
        {
            // Undoes a possible pause set by an earlier step.
            Time.timeScale = 1;
            tutorialItem.IsCompleter = true;
            picArrow.gameObject.SetActive(false);
            TutorialManager.instance.closeTutorial();
            if (endAction != null)
            {
                endAction.Invoke();
            }
            return;
        }
        GameObject source_obj = TutorialManager.GetViewByType(tutorialItem.view).ViewRootObj;
        if (tutorialItem.isPauseGame)
        {
            Time.timeScale = 0;
        }

        // The step's target is found by object name inside the view registered for this item's
        // view type.
        pointToTarget = ViewTools.collectAllGameObjects(source_obj)[tutorialItem.stepList[tutorialIndex].PointToObjName];
        pointToTargetPanelAdded = pointToTarget.GetComponent<UIPanel>() == null;
        if (pointToTargetPanelAdded)
        {
            pointToTarget.AddComponent<UIPanel>();
        }

        poinToTargetLayer = pointToTarget.gameObject.layer;
        NGUITools.SetLayer(pointToTarget.gameObject, 13);
        pointToTarget.GetComponent<UIPanel>().depth = mGameObject.GetComponent<UIPanel>().depth + 1;

        // Toggling the target off and on lets its widgets pick up the new panel and layer.
        pointToTarget.SetActive(false);
        pointToTarget.SetActive(true);

        UIWidget uiWight = pointToTarget.GetComponent<UIWidget>();
        float targetHeight = 0;
        if (uiWight == null)
        {
            targetHeight = tutorialItem.stepList[tutorialIndex].pointToObjHeight;
        }
        else
        {
            targetHeight = uiWight.height;
        }

        picArrow.gameObject.SetActive(true);
        picArrow.transform.position = new Vector3(pointToTarget.transform.position.x,
            pointToTarget.transform.position.y, pointToTarget.transform.position.z);

        // Raises the arrow above the target by half of each height plus 10. For example, a target
        // 100 high and an arrow 40 high give 50 + 20 + 10 = 80. Targets without a UIWidget use the
        // step's configured height.
        picArrow.transform.localPosition = new Vector3(picArrow.transform.localPosition.x,
            picArrow.transform.localPosition.y + targetHeight / 2 + picArrow.height / 2 + 10, picArrow.transform.localPosition.z);

        twnArrowPos.from = picArrow.transform.localPosition;
        // The arrow bobs between that point and 70 units higher.
        twnArrowPos.to.Set(picArrow.transform.localPosition.x, picArrow.transform.localPosition.y + 70, picArrow.transform.localPosition.z);
        twnArrowPos.PlayForward();

        // OpenDialogView reads the current step, so it must run before the index advances.
        if (tutorialItem.stepList[tutorialIndex].isHaveDialogBg)
        {
            OpenDialogView();
        }

        tutorialIndex++;
    }

    /// <summary>
    /// Hides the arrow and the dialog while leaving the view itself open.
    /// </summary>
    public void showMask()
    {
        picArrow.gameObject.SetActive(false);
        groupDialogBg.SetActive(false);
    }

    private void OpenDialogView()
    {
        groupDialogBg.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPos;
        pao1.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPao1Pos;
        pao2.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPao2Pos;
        lblText.text = LanguageManager.GetInfoByID(tutorialItem.stepList[tutorialIndex].dialogText);
        lblTitle.text = LanguageManager.GetInfoByID(tutorialItem.stepList[tutorialIndex].dialogTitle);
        picRole.spriteName = tutorialItem.stepList[tutorialIndex].roleImageName;
        groupDialogBg.SetActive(true);
    }

    public void ViewOpen()
    {
    }

    public void Close()
    {
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    public void test()
    {
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        // Events that arrive before ViewInit are ignored.
        if (mGameObject == null)
        {
            return;
        }
        int tmpEventId = eventObject.m_eventId;
        if (tmpEventId == (int)EventTypes.OnLanguageChange)
        {
            LanguageType languageType = (LanguageType)eventObject.m_eventObject;
            OnLanguageChange(languageType);
        }
    }
}
