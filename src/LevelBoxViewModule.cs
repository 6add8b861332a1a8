/*
 * Shows a short popup of up to three reward icons above a target object. Callers set the static
 * Target and Rewards and then call Show, which closes and reopens the view so it restarts.
 * ViewOpen fills the icon slots from the parsed reward list and starts two coroutines. One keeps
 * the popup above Target, fades it out after two seconds and closes it after three; the other
 * closes it as soon as the UI selection leaves the popup while no drag is in progress. ViewClose
 * stops both coroutines and resets the container position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LocalModels.Bean;

public class LevelBoxViewModule : ZS_VIEW_INTERFACE, ZS_EVENT_EXECUTE
{
    //外部传入
    public static GameObject Target = null;
    /// <summary>
    /// Reward string parsed by LevelBoxDataModule.GetRewardList when the view opens.
    /// </summary>
    public static string Rewards = string.Empty;
    //内部关闭时间
    private readonly float AutoCloseSeconds = 3.0f;


    private GameObject UIRoot;
    private Dictionary<string, GameObject> UIObjDic;

    private UIGrid Grid_ItemList;
    private GameObject UIContainerObj;
    private UIAtlas Atlas_Common;
    private UIAtlas Atlas_Role;

    private List<UIBoxItem> ItemList = new List<UIBoxItem>();

    public static void Show()
    {
        // Closing first makes a repeated call reopen the view, which reruns ViewOpen and restarts
        // both timers.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LevelBoxUI);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.LevelBoxUI);
    }


    public string GetName()
    {
        return ViewNames.LevelBoxUI;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    public void ViewClose()
    {
        //强制关闭协成
        ZS_CorController.RemoveCoroutine(ZS_CoroutineType.LevelBox);
        ZS_CorController.RemoveCoroutine(ZS_CoroutineType.LevelBoxUpdate);
        // Resets the position that OnYieldClose moved to follow Target.
        UIContainerObj.transform.position = Vector3.zero;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        //加载UI
        UIRoot = Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UILevelBoxUIView"));
        UIObjDic = ViewTools.collectAllGameObjects(UIRoot);
        UIContainerObj = UIObjDic["Container_Center"];
        Grid_ItemList = UIObjDic["Grid"].GetComponent<UIGrid>();

        // Exactly three slots, bound to Sprite_Item1..3 and Label_Count1..3.
        for (int i = 1; i <= 3; i++)
        {
            var itemName = "Sprite_Item" + i;
            var labelName = "Label_Count" + i;
            var uiBoxItem = new UIBoxItem()
            {
                Sprite_Icon = UIObjDic[itemName].GetComponent<UISprite>(),
                Label_Count = UIObjDic[labelName].GetComponent<UILabel>()
            };
            ItemList.Add(uiBoxItem);
        }


        return UIRoot;
    }

    public void ViewOpen()
    {
        //初始化协程
        ZS_CorController.CoroutineInit(ZS_CoroutineType.LevelBox, OnYieldClose());
        ZS_CorController.CoroutineInit(ZS_CoroutineType.LevelBoxUpdate, OnUpdateShow());

        // All slots are hidden first, so slots not used by this reward list stay hidden.
        for (int i = ItemList.Count, k = 0; k < i; k++)
        {
            var uiItemData = ItemList[k];
            uiItemData.SetActive(false);
        }

        var List = LevelBoxDataModule.GetInstance.GetRewardList(Rewards);
        var batchCount = List.Count;
        // Each reward fills the slot with the same index, so GetRewardList must return at most
        // three entries.
        for (int index = 0; index < batchCount; index++)
        {
            var boxReward = List[index];
            var uiItemData = ItemList[index];
            uiItemData.Icon = this.GetBoxDataModule.GetItemIconName(boxReward.itemID);
            uiItemData.Count = boxReward.num;
            uiItemData.SetActive(true);
        }
        Grid_ItemList.Reposition();
    }

    /// <summary>
    /// 指定秒自动关闭
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnYieldClose()
    {
        // A duration of 0 makes the container fully opaque at once.
        TweenAlpha.Begin(UIContainerObj, 0f, 1.0f);
        var isHiding = false;
        var time = 0f;
        var showTime = 2f;
        while (time < AutoCloseSeconds)
        {
            // Each frame the popup snaps to Target's world position and is then raised by 165
            // units in its parent's local space.
            UIContainerObj.transform.position = Target.transform.position;
            UIContainerObj.transform.localPosition += Vector3.up * 165.0f;
            time += Time.deltaTime;
            // Example: the fade to transparent starts once 2 of the 3 seconds have passed and
            // lasts one second, so it ends about when the view closes.
            if (time >= showTime && !isHiding)
            {
                isHiding = true;
                TweenAlpha.Begin(UIContainerObj, 1.0f, 0f);
            }
            yield return null;

        }
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LevelBoxUI);
    }

    /// <summary>
    /// 检测鼠点击,点击非开箱UI则关闭UI
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnUpdateShow()
    {
        // The container is made the selected object, and checking starts only after this frame
        // ends.
        UICamera.selectedObject = UIContainerObj;
        yield return new WaitForEndOfFrame();
        while (true)
        {
            // Any drag keeps the popup open; otherwise, a selection that is no longer the
            // container closes it.
            var isOver = UICamera.selectedObject == UIContainerObj
            || UICamera.dragCount > 0;
            if (!isOver)
            {
                ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LevelBoxUI);
                break;
            }
            yield return null;
        }

    }

    /// <summary>
    /// 事件监测
    /// </summary>
    /// <param name="eventSystem"></param>
    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    #region UI组件
    public class UIBoxItem
    {
        public UISprite Sprite_Icon;
        public UILabel Label_Count;

        public string Icon
        {
            set { this.Sprite_Icon.spriteName = value; }
        }
        public int Count
        {
            // Example: a count of 5 shows as "x5".
            set { this.Label_Count.text = "x" + value; }
        }
        public UIAtlas Atlas
        {
            set { this.Sprite_Icon.atlas = value; }
        }
        public void SetActive(bool visible)
        {
            // Only the icon's GameObject is toggled.
            this.Sprite_Icon.gameObject.SetActive(visible);
        }

    }
    #endregion

    private BoxDataModule GetBoxDataModule
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule); }
    }
}
