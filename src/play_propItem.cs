/*
 * Controls one in-game prop button: its icon, stock count, purchase cost, cooldown fill, lock
 * state and click handling. Most properties wrap NGUI widgets directly, while the read-only ones
 * query PropsDataModule for stock, times used and current price. Init sets visibility, use limit
 * and lock state from the data module and level progress. OnClickUse buys the prop when out of
 * stock, registers its buff, consumes one and refreshes the display. Buff-refresh events start a
 * coroutine that drains Sprite_CoolDown, and OnClickUse refuses to act while that fill is above
 * zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Play_PropItem : MonoBehaviour
{
    public PropsDataModule.PropType PType = PropsDataModule.PropType.NewCannon;
    public UISprite Sprite_Icon;           //道具Icon
    public UISprite Sprite_Count_Bg;       //购买背景
    public UILabel Label_Count;            //道具可使用数量
    public UISprite Sprite_CoolDown;       //冷却
    public UISprite Sprite_CType;          //消耗货币类型
    public UILabel Label_CNumber;          //消耗货币数量
    public int CoolDownTime = 10;          //冷却时长
    public GameObject lockObj;

    public int UseTimes = 0;               //使用次数
    public int Duration = 0;               //使用持续时间

    public bool IsUsingProp = false;       //是否在使用道具
    public bool IsLockedProp = false;      //是否被锁住的道具

    private bool isFirst = true;

    //属性
    #region
    public string Icon
    {
        get { return Sprite_Icon.spriteName; }
        set { Sprite_Icon.spriteName = value; }
    }

    public bool GetSetActive
    {
        get { return Sprite_Icon.gameObject.activeSelf; }
        set
        {
            Sprite_Icon.gameObject.SetActive(value);
        }
    }
    public bool CanClick
    {
        get
        {
            return Sprite_Icon.GetComponent<BoxCollider>().enabled;
        }
        set
        {
            Sprite_Icon.GetComponent<BoxCollider>().enabled = value;
        }
    }

    public bool IsHave
    {
        get { return Sprite_Count_Bg.gameObject.activeSelf; }
        set
        {
            // The count badge stays hidden while the lock overlay is active, whatever value is
            // assigned.
            Sprite_Count_Bg.gameObject.SetActive(value && !lockObj.activeSelf);
        }

    }

    public string Count
    {
        set
        {
            Label_Count.text = "x" + value;
        }
    }

    /// <summary>
    /// The cooldown exists only as the sprite's fill amount; OnClickUse treats any value above zero
    /// as still cooling down.
    /// </summary>
    public float CoolDown
    {
        get
        {
            return Sprite_CoolDown.fillAmount;
        }

        set
        {
            Sprite_CoolDown.fillAmount = value;
        }
    }

    public bool ShowCost
    {
        get
        {
            return Sprite_CType.gameObject.activeSelf;
        }

        set
        {
            Sprite_CType.gameObject.SetActive(value);
        }
    }

    public string CType
    {
        set
        {
            Sprite_CType.spriteName = value;
        }
    }

    public string CNumber
    {
        set
        {
            Label_CNumber.text = value;
        }
    }

    public Color CNumberColor
    {
        set
        {
            Label_CNumber.color = value;
        }
    }

    //当前使用次数
    public int GetPropTimes
    {
        get
        {
            return PropsDataModule.GetInstance.GetPropTimes(PType);
        }
    }

    public int GetPropCount
    {
        get
        {
            return PropsDataModule.GetInstance.GetPropCount(PType);
        }
    }

    public PropsDataModule.PropPrice Price
    {
        get
        {
            // Price is looked up for the current GetPropTimes value, so it is fetched again on
            // every read.
            return PropsDataModule.GetInstance.GetPropPrice(PType, GetPropTimes);
        }
    }

    public bool IsEnoughCost
    {
        get
        {
            int currCount = 0;
            // A cost type other than Diamond or Star leaves currCount at 0, so it counts as
            // affordable only when the price is 0 or less.
            switch (Price.Type)
            {
                case PropsDataModule.CostType.Diamond:
                    currCount = PropsDataModule.GetInstance.GetGameDataModule.GetDiamond();
                    break;
                case PropsDataModule.CostType.Star:
                    currCount = LocalDatabase.StarCount;
                    break;
                default:
                    break;
            }
            return currCount >= Price.Number;
        }
    }

    public bool IsEnoughCount
    {
        get
        {
            return GetPropCount > 0;
        }
    }
    #endregion

    //生命周期函数
    #region
    private void Awake()
    {
        // Subscribes to buff-time refreshes (start cooldown), player death (reset cooldown) and
        // star changes (refresh count and cost).
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshBuffTime, On_RefreshBuffTime);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnPlayerDeath, OnPlayerDeath);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
    }

    void OnPlayerDeath(object mValue)
    {
        StopCD();
    }

    //金币改變
    private void OnRefreshStar(object o)
    {
        OnRefreshCount();
    }
    private void On_RefreshBuffTime(object mValue)
    {
        var buff = mValue as BuffBase;
        if (ViewTools.PropsAccord(PType, buff.buffType))
        {
            // ViewTools.PropsAccord decides whether the buff belongs to this prop; sprint buffs
            // get 0.8 s extra, so a 5 s sprint shows a 5.8 s cooldown.
            StartCoroutine(YieldCD(buff.buffType == BuffType.sprint ? buff.max_BuffTime + 0.8f : buff.max_BuffTime));
        }
    }

    IEnumerator YieldCD(float mValue)
    {
        // The fill runs from just under 1 down to 0 or slightly below: with mValue 5 and a 0.02 s
        // frame, the first step sets 4.98 / 5 = 0.996.
        float curr = mValue;
        while (curr > 0)
        {
            curr -= Time.deltaTime;
            CoolDown = curr / mValue;
            yield return new WaitForEndOfFrame();
        }

    }
    #endregion
    //可以被外部调用的函数
    #region
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(bool respawn = false)
    {
        GetSetActive = true;

        //1:是2:不是
        int open = PropsDataModule.GetInstance.GetOpen(PType);
        // Per the data's convention, 1 means shown and 2 means hidden, so any value other than 1
        // hides the icon.
        GetSetActive = open == 1 ? true : false;

        UseTimes = PropsDataModule.GetInstance.GetTimes(PType);
        Duration = PropsDataModule.GetInstance.GetDuration(PType);
        OnRefreshCount();
        OnRefreshTimes();

        // isLocked holds whether the prop's unlock level from GameDefine.KVP_Props is already
        // unlocked; false leads to OnLockedEvent(true) below.
        int unlockLevelID = GameDefine.KVP_Props[PType];
        bool isLocked = ModuleManager.GetLevelDataModule().IsUnLockLevel(unlockLevelID);

        bool isUnLock = ModuleManager.GetLevelDataModule().IsUnLockLevel(ModuleManager.GetLevelDataModule().GetNextLevelID());
        TweenElement te = null;
        // te starts null, so ResetTweenElement supplies the instance; variant 0 plays when the
        // next level is unlocked and variant 1 otherwise.
        if (isUnLock)
        {
            te = ViewTools.ResetTweenElement(te, this.transform, TweentriggerType.NON, 0);
            te.PlayAsType(TweentriggerType.NON, 0);
        }
        else
        {
            te = ViewTools.ResetTweenElement(te, this.transform, TweentriggerType.NON, 1);
            te.PlayAsType(TweentriggerType.NON, 1);
        }

        if (!isLocked)
        {
            OnLockedEvent(true);
        }
        else
        {
            IsLockedProp = false;
        }
        // lockObj must be set before IsHave, because IsHave's setter hides the count badge while
        // lockObj is active.
        lockObj.SetActive(IsLockedProp);
        IsHave = GetPropCount > 0;

        StopCD();

        // respawn feeds OnRefreshStartIcon: false greys the icon and true restores it, unless the
        // prop is locked.
        OnRefreshStartIcon(respawn);

    }


    /// <summary>
    /// 刷新消耗状态
    /// </summary>
    public void RefreshCostState()
    {
        CType = PropsDataModule.CostSpriteDic[Price.Type];
        CNumber = Price.Number.ToString();
    }

    #endregion
    //按钮点击事件
    #region

    /// <summary>
    /// 使用道具
    /// </summary>
    public void OnClickUse()
    {
        // Ignored when there is no player, when the player cannot use this prop now, or while the
        // cooldown fill is above zero.
        if (PlayerController.instance == null || !PlayerController.instance.IsCanUseProp(PType)
            || CoolDown > 0)//控制前置条件
            return;

        bool isAddTime = false;
        // When out of stock, BuyProp is tried first. On failure, a video-offer view shows the star
        // shortfall, price minus current stars, e.g. 30 - 12 = 18, and a watched video retries
        // OnClickUse. isAddTime is read further down, so it only matters if BuyProp runs the
        // callback before returning.
        if (!IsEnoughCount)//购买
        {
            PropsDataModule.GetInstance.BuyProp(PType, (result) =>
            {
                if (result)
                {
                    isAddTime = true;
                }
                else
                {
                    int times = PropsDataModule.GetInstance.GetPropTimes(PType);
                    PropsDataModule.PropPrice price = PropsDataModule.GetInstance.GetPropPrice(PType, times);
                    int diff = price.Number - LocalDatabase.StarCount;

                    CustomspassVideoViewModule.Show(ViewTools.GetPropName(PType),
                        LanguageManager.GetInfoByID(1243).Replace("XXX", ViewTools.GetAddPropOnVideo(PType).ToString()),
                        ViewTools.GetPropIconName(PType), diff, (rs) =>
                        {   //调起视频获得
                            if (rs)
                            {
                                OnClickUse();
                            }
                            OnRefreshCount();
                        }, PType);
                }
            });

        }

        //教学
        if (TutorialManager.instance.GetTutorialItem != null && transform.parent.name == TutorialManager.instance.GetTutorialItem.stepList[0].PointToObjName)
        {
            // Advances the tutorial when this button's parent is the object named by the first
            // step of the current tutorial item.
            TutorialManager.instance.getTutorialView().StartTutorial(null);
        }

        if (IsEnoughCount)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, PropsDataModule.GetInstance.SwitchBuff(PType));
            PropsDataModule.GetInstance.UseProp(PType);

            if (isAddTime)
            {
                PropsDataModule.GetInstance.SetPropTimes(PType, 1);
            }
        }

        OnRefreshCount();

        OnRefreshTimes();

    }

    //道具激活状态
    public void OnPropEvent(bool active)
    {
        // A locked prop ignores activity changes, and while a prop is in use only OnUsingEvent can
        // re-enable its collider.
        if (IsLockedProp)
            return;
        if (IsUsingProp)
            return;

        SetButtonDisabled(this.gameObject, !active);
    }

    public void OnUsingEvent(bool value)
    {
        if (IsLockedProp)
            return;
        IsUsingProp = value;
        SetButtonDisabled(this.gameObject, value);
    }
    //道具锁定状态
    public void OnLockedEvent(bool value)
    {
        // Locking hides the count badge, disables the collider and greys the icon; unlocking
        // restores all three and leaves the in-use flag alone.
        IsLockedProp = value;
        Sprite_Count_Bg.gameObject.SetActive(!value);
        SetButtonDisabled(this.gameObject, value);
        SetButtonGray(Sprite_Icon.gameObject, value);
        
    }

    /// <summary>
    /// 刷新开始按钮状态
    /// </summary>
    /// <param name="value"></param>
    public void OnRefreshStartIcon(bool value)
    {
        if (IsLockedProp)
            return;
        SetButtonGray(Sprite_Icon.gameObject, !value);
    }


    /// <summary>
    /// 刷新数量
    /// </summary>
    public void OnRefreshCount()
    {
        // When out of stock, the price and cost icon replace the count badge; the count label is
        // set in both branches, e.g. x0.
        if (!IsEnoughCount)
        {
            IsHave = false;
            ShowCost = true;


            RefreshCostState();
            SetButtonColor();

            Count = GetPropCount.ToString();
        }
        else
        {
            IsHave = true;
            ShowCost = false;
            Count = GetPropCount.ToString();
        }
    }


    /// <summary>
    /// 刷新使用次数
    /// </summary>
    public void OnRefreshTimes()
    {
        // Hides the icon once the use count reaches UseTimes, e.g. 3 of 3; only Init shows it
        // again.
        if (GetPropTimes >= UseTimes)
        {
            GetSetActive = false;
        }
    }

    public void SetButtonColor()
    {
    }

    private void OnDestroy()
    {
        PropsDataModule.GetInstance.ClearBettleData();
    }

    #endregion

    //内部帮助函数
    #region

    public static void SetButtonDisableWithGray(GameObject obj, bool value)
    {
        BoxCollider collider = obj.GetComponent<BoxCollider>();
        UIButton button = obj.GetComponent<UIButton>();

        collider.enabled = !value;

        if (value)
        {
            button.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            button.SetState(UIButtonColor.State.Normal, true);
        }
    }

    public static void SetButtonGray(GameObject obj, bool value)
    {
        UISprite sprite = obj.GetComponent<UISprite>();

        Color rgb;

        if (value)
        {
            rgb = new Color(0, 255, 255, 255);
        }
        else
        {
            rgb = new Color(255, 255, 255, 255);
        }

        sprite.color = rgb;
    }

    public void StopCD()
    {
        CoolDown = 0f;
        // StopAllCoroutines ends every coroutine started on this component, including a running
        // YieldCD, and zeroing the fill makes the button usable again.
        StopAllCoroutines();
    }

    public static void SetButtonDisabled(GameObject obj, bool value)
    {
        BoxCollider collider = obj.GetComponent<BoxCollider>();
        // Needs a BoxCollider on the object; this collider is how the lock and in-use states block
        // clicks.
        collider.enabled = !value;
    }
    #endregion


}
