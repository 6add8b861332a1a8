/*
 * Controls one prop slot on the CustomspassUI view. Init works out lock, count, check and cost
 * display from level unlock data and the prop count. OnClickCheck toggles the selection. When no
 * prop is owned and star use is on, it pays or refunds stars, or opens a video offer when stars
 * fall short; with star use off, it switches to a second view. ToCheckStarCost settles a star-paid
 * selection, either setting one prop or refunding the stars.
 */
using System;
using UnityEngine;

public class CustomspassItem : MonoBehaviour {
    #region Data
    public UISprite Sprite_Icon;
    public UISprite Sprite_Count_Bg;
    public UILabel Label_Count;
    public UISprite Sprite_Check;
    public UISprite Sprite_Plus;
    public UISprite Sprite_Light;
    public UISprite Sprite_BtnBg;
    public UISprite Sprite_Lock;
    public UILabel Label_LockDesc;
    //select effect! 
    public GameObject checkEffect;

    //star cost!
    public GameObject costStarObj;
    public UISprite costIcon;
    public UILabel costNum;
    public const string KEY_CUSSELECTEDID = "Key_CusSelectedId";

    public PropsDataModule.PropType PType = PropsDataModule.PropType.NewCannon;
    #endregion
    #region Attribute

    public string Icon {
        get {
            return Sprite_Icon.spriteName;
        }

        set {
            Sprite_Icon.spriteName = value;
        }
    }

    /// <summary>
    /// Clickability is the icon's BoxCollider enabled flag; the icon needs a BoxCollider or both
    /// accessors throw.
    /// </summary>
    public bool CanClick {
        get {
            return Sprite_Icon.GetComponent<BoxCollider>().enabled;
        }

        set {
            Sprite_Icon.GetComponent<BoxCollider>().enabled = value;
        }
    }

    public bool ShowCount {
        get {
            return Sprite_Count_Bg.gameObject.activeSelf;
        }

        set {
            Sprite_Count_Bg.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// The setter adds an x prefix that the getter keeps, so setting "3" reads back as "x3".
    /// </summary>
    public string Count {
        get {
            return Label_Count.text;
        }

        set {
            Label_Count.text = "x" + value;
        }
    }

    /// <summary>
    /// The highlight sprite and the select effect follow the check mark, so all three always match.
    /// </summary>
    public bool Check {
        get {
            return Sprite_Check.enabled;
        }

        set {
            Sprite_Check.enabled = value;
            Sprite_Light.enabled = value;
            checkEffect.SetActive(value);
        }
    }

    public bool ShowStarCost {
        get {
            return costStarObj.gameObject.activeSelf;
        }

        set {
            costStarObj.gameObject.SetActive(value);
        }
    }

    public bool IsPlus {
        get {
            return Sprite_Plus.enabled;
        }

        set {
            Sprite_Plus.enabled = value;
        }
    }

    /// <summary>
    /// Locking swaps the icon, background and count for the lock text, and sets the lock sprite's
    /// depth to 12 (8 when unlocked).
    /// </summary>
    public bool IsLock {
        get {
            return Sprite_Lock.gameObject.activeSelf;
        }
        set {
            Sprite_Lock.gameObject.SetActive(value);
            Sprite_Lock.depth = value ? 12 : 8;
            Sprite_BtnBg.gameObject.SetActive(!value);
            Sprite_Icon.gameObject.SetActive(!value);
            Label_LockDesc.gameObject.SetActive(value);
            Label_Count.gameObject.SetActive(!value);
        }
    }

    /// <summary>
    /// Shows the level after the index, e.g. unlock index 4 puts 5 in place of XXXX.
    /// </summary>
    public void SetLockDesc( int lv ) {
        Label_LockDesc.text = LanguageManager.GetInfoByID(1123);
        Label_LockDesc.text = Label_LockDesc.text.Replace("XXXX", (lv + 1).ToString());
    }

    /// <summary>
    /// Read live from PropsDataModule on each access, so it reflects changes made since Init.
    /// </summary>
    public int PropCount {
        get {
            return PropsDataModule.GetInstance.GetPropCount(PType);
        }
    }

    //物品消耗星星数
    public int GetProCostStar(PropsDataModule.PropType pt) {
        return PropsDataModule.GetInstance.GetShopCNumber(pt);
    }

    public void CheckGoldColor() {
    }

    #endregion
    #region Methond Publics
    //初始化开关状态！
    public void Init() {
        //关卡等级进行开放判定     如果未解锁继续锁住到相应等级
        ShowStarCost = false;
        // The unlock check uses the level index mapped to this prop type; locked slots return
        // early with everything off, so the tween and CheckProp below do not run for them.
        int index = GameDefine.KVP_Props[PType];
        if (!ModuleManager.GetLevelDataModule().IsUnLockLevel(index)) {
            IsLock = true;
            ShowCount = false;
            Check = false;
            IsPlus = false;
            CanClick = false;
            this.SetLockDesc(index);
            return;
        } else {
            IsLock = false;
            CanClick = true;
        }

        // No props owned: show the plus, and also the star cost when star use is on.
        if (PropCount <= 0) {
            ShowCount = false;
            IsPlus = true;

            int starNum = GetProCostStar(PType);

            if (CustomspassViewModule.isCostStarUseTools) {
                Check = false;
                ShowStarCost = true;
                costNum.text = GetProCostStar(PType).ToString();
                CheckGoldColor();
            } else {
                Check = false;
            }

        } else {
            // Every path through Init leaves Check false, so a slot always starts unselected.
            Check = false;
            IsPlus = false;
            Count = PropCount.ToString();
            ShowCount = !Check;
        }
        if (ModuleManager.GetLevelDataModule().IsUnLockItem(PType)) {
            //如果解锁状态
            TweenElement tween = null;
            tween = ViewTools.ResetTweenElement(tween, this.transform, TweentriggerType.NON, 10);
            tween.PlayForwardAsType(TweentriggerType.NON, 10);

        } else {
            //如果未解锁
            TweenElement tween = null;
            tween = ViewTools.ResetTweenElement(tween, this.transform, TweentriggerType.NON, 11);
            tween.PlayForwardAsType(TweentriggerType.NON, 11);
        }

        // Deselects the prop in the data module to match the unchecked slot.
        PropsDataModule.GetInstance.CheckProp(PType, false);

    }

    public void OnClickCheck() {
        // Owned props just toggle. Selecting hides the count, marks the prop, plays a sound, shows
        // its localized name and starts the tutorial if a tutorial view exists; unselecting clears
        // the name.
        if (PropCount > 0) {
            if (Check) {
                ShowCount = true;
                Check = false;
                PropsDataModule.GetInstance.CheckProp(PType, false);
                ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).SetItemName(string.Empty, true);
            } else {
                ShowCount = false;
                Check = true;
                PropsDataModule.GetInstance.CheckProp(PType, true);
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
                //点击道具后切换 道具名称
                int lid = PropsDataModule.GetInstance.GetShopLanguageID(PType);
                string info = LanguageManager.GetInfoByID(lid);
                ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).SetItemName(info);


                if(TutorialManager.instance.getTutorialView() != null) {
                    TutorialManager.instance.getTutorialView().StartTutorial(null);
                }
            }
        } else { //如果数量不大于0时进行点击响应!   
            //屏幕星星消耗体验 策划需求
            if (CustomspassViewModule.isCostStarUseTools) {
                //1如果已经被选中了    则进行取消
                if (Check) {
                    // Unselecting passes the cost as a positive amount, the reverse of the
                    // negative amount passed on selecting.
                    Check = false;
                    ViewTools.DoConsumption(GetProCostStar(PType), CurrencyType.star);//消耗星星
                    return;
                }
                //如果没被选中判断是否够选中!
                if (LocalDatabase.StarCount >= GetProCostStar(PType)) {
                    Check = true;
                    ViewTools.DoConsumption(-GetProCostStar(PType), CurrencyType.star);//消耗星星
                    return;
                } else {
                    //如果不够则弹出观看视频界面！
                    int paystarcount = GetProCostStar(PType) - LocalDatabase.StarCount;
                    CustomspassVideoViewModule.Show(ViewTools.GetPropName(PType), LanguageManager.GetInfoByID(1243).Replace("XXX", ViewTools.GetAddPropOnVideo(PType).ToString()), ViewTools.GetPropIconName(PType), paystarcount,
                        delegate (bool rs) {
                            costNum.text = GetProCostStar(PType).ToString();
                            CheckGoldColor();
                            Init();
                            if(rs) {
                                // 如果播放获取奖励的话那么等同于点击事件
                                OnClickCheck();
                            }
                        }, PType);
                }
            } else {
                // Star use off: store this prop type under KEY_CUSSELECTEDID and switch from this
                // view to the second one.
                PlayerPrefs.SetInt(KEY_CUSSELECTEDID, (int)PType);
                ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.CustomspassUI);
                ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.CustomspassUI_2);
            }

        }
    }
    /// <summary>
    /// 星星消耗界面
    /// 关闭或者进入游戏主界面时候进行默认的SELECT MODE
    /// </summary>
    public void ToCheckStarCost(bool use = true) {
        // Only a selected, star-paid slot needs settling; owned props or star use turned off
        // return at once.
        if (PropCount > 0 || !CustomspassViewModule.isCostStarUseTools) {
            return;

        }
        if (!Check) {
            return;
        }

        // Using sets the prop count to 1 and selects the prop in the data module, so the spent
        // stars stand for a real prop; otherwise the selection is dropped and the stars refunded.
        if (use) {
            PropsDataModule.GetInstance.SetPropCount(PType, 1);  //子弹开始进行消耗！
            PropsDataModule.GetInstance.CheckProp(PType, true);
        } else {
            Check = false;
            ViewTools.DoConsumption(GetProCostStar(PType), CurrencyType.star);//消耗星星
        }
    }
    #endregion
}
