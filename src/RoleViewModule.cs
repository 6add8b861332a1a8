/*
 * Runs the role screen. It binds NGUI widgets by child name, builds one list item per role record,
 * and redraws a detail panel for whichever item is selected. ViewInit must run first: it fills
 * m_gameobjectDic, caches the widgets, wires button clicks and subscribes to selection, star-up
 * and skill-upgrade events. A selection stores currItem and calls DeployItemInfo, which rebuilds
 * stars, skill bars, buttons and special-skill state from currItem.myElement. A normal-skill click
 * copies one skill's numbers into the shared upNormal_* fields, which DeployUpNormalView and
 * OnClick_UpNormalSkill then read; a refresh event replays the same click after an upgrade.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using KEngine;

/// <summary>
/// The view system calls ViewInit, ViewOpen and ViewClose through ZS_VIEW_INTERFACE. The event
/// manager calls OperateEvent through ZS_EVENT_EXECUTE once ViewInit has registered the view.
/// </summary>
public class RoleViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    //System
    private static bool isInit = false;
    /// <summary>
    /// Every RoleItemModule is parented under this grid. Setting repositionNow makes NGUI lay the
    /// items out again.
    /// </summary>
    private UIGrid uiGrid;
    /// <summary>
    /// Holds one item per entry of dicRole, in KToList order. It is filled once in ViewInit and
    /// walked by OperateEvent and OnSelectRole.
    /// </summary>
    private List<RoleItemModule> listRole = new List<RoleItemModule>();
    /// <summary>
    /// The role whose details are shown. It stays null until On_SelectUIRoleItem first runs.
    /// DeployItemInfo and OperateEvent check for null; the click handlers and Refresh_RoleStarUp
    /// use it directly.
    /// </summary>
    private RoleItemModule currItem;
    #region UI Elements
    //=========================================

    #region NORMAL_SKILLS
    UISprite[] pic_normalSkill_1 = new UISprite[10];
    /// <summary>
    /// Each of these arrays holds ten pips for one normal skill, filled from pic_Normal_N_skill_1
    /// to _10 in ViewInit. DeployItemInfo can therefore show at most ten steps per skill.
    /// </summary>
    UISprite[] pic_normalSkill_2 = new UISprite[10];
    UISprite[] pic_normalSkill_3 = new UISprite[10];
    UISprite[] pic_normalSkill_4 = new UISprite[10];
    #endregion

    UILabel lbl_role_name, lbl_SkillS_Info;
    Transform model_Role, group_Target;
    UISprite fill_Star, fill_NormalSkill_1, fill_NormalSkill_2, fill_NormalSkill_3, fill_NormalSkill_4,
       fill_btn_NormalSkill_1, fill_btn_NormalSkill_2, fill_btn_NormalSkill_3, fill_btn_NormalSkill_4,
       pic_NormalIcon_1, pic_NormalIcon_2, pic_NormalIcon_3, pic_NormalIcon_4, Role_Icon, pic_UpNormalSkill_Star,
       pic_plus_1, pic_plus_2, pic_plus_3, pic_plus_4,
       pic_Icon_SpecialSkill, pic_skillIcon;
    UILabel lbl_NewSkillInfo, lbl_NewSkillName, lbl_UpNormalSkill, lbl_UpNormalSkill_Info, lbl_UpNormalSkill_Star, lbl_NewSkillInfo_1;
    UIGrid grid_Specia_UnlockInfo_Star;
    GameObject lbl_Special_UnlockInfomation;
    GameObject group_SpecialSkill, Group_Unlock, Group_Unlocked, Group_NewSkill,
       Group_UpNormalSkill;
    #region GROUP_SPECIAL
    GameObject Group_Special;               //specail_Skill_Info
    UISprite pic_SpecialIcon;
    UILabel lbl_SpecialName, lbl_SpecialInfo;
    /// <summary>
    /// Star sprites in the special-skill popup. OnClick_SpecialSkill shows the first
    /// unLock_skillSpecial_Star of them.
    /// </summary>
    UISprite[] lbl_Specia_UnlockInfo_Stars = new UISprite[5];
    //=========================================


    UIButton btn_Unlock
        , btn_UpNormalSkill, btn_UpNormalSkill_Max,
        btn_Fight, btn_Fighted,
        btn_LevelUp, btn_LevelUpMax;
    UISprite fill_Piece, attr_SpecialSkill_BG_Null, attr_SpecialSkill_BG_Unlock, attr_SpecialSkill_BG_Unlocked, pic_roleBattle;
    UILabel lbl_Piece, lbl_UpNormalSkill_Name, lbl_UpNormalSkill_Lvl, lbl_UpNormalSkill_StarNum, lbl_LevelUp_On, lbl_LevelUp_Off;
    /// <summary>
    /// Star sprites on the detail panel. DeployItemInfo shows those up to attr_Star, and
    /// Refresh_RoleStarUp uses the entry at attr_Star - 1 as the anchor for its effect.
    /// </summary>
    UISprite[] stars = new UISprite[5];
    #endregion
    #endregion
    //=========
    GameObject group_attr_Star, Group_details;
    /// <summary>
    /// Tween handles are passed into ViewTools and replaced with what it returns, so each tween is
    /// tracked from one call to the next.
    /// </summary>
    TweenElement te_RefreshDetails;
    UISprite role_icon;
    TweenElement te_UpStar;
    GameObject group_locked;
    TweenElement te_roleBattle;

    //========================================

    #region 界面搜集 GameObject获取
    GameObject m_gameobject = null;//界面对象
    /// <summary>
    /// Maps child object names to objects under m_gameobject. Every widget lookup in ViewInit
    /// indexes it by name, and a missing name throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, GameObject> m_gameobjectDic = null;//界面下对象集合
    #endregion

    public RoleViewModule()
    {
    }

    public string GetName()
    {
        return ViewNames.Role;
    }

    public void ViewDestory()
    {
    }

    /// <summary>
    /// Caches widgets, wires clicks and creates the role items. It returns the root object to the
    /// caller. This must run before any other member, since they all read the cached fields.
    /// </summary>
    public GameObject ViewInit()
    {
        m_gameobject = GameLauncher.instance.roleUI;
        #region 获取GameObject
        // The dictionary must be built before any of the name lookups below.
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        // These listeners drive the screen: a selection redraws the details, a star-up plays the
        // star effect, and a skill upgrade reopens the upgrade panel.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_SelectUIRoleItem, On_SelectUIRoleItem);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleStarUp, Refresh_RoleStarUp);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUpNormalSkill, Refresh_RoleUpNormalSkill);
        #region Find GameObject
        uiGrid = m_gameobjectDic["UIGrid_Role"].GetComponent<UIGrid>();

        group_Target = m_gameobjectDic["group_RoleTarget"].transform;
        fill_Star = m_gameobjectDic["fill_Star"].GetComponent<UISprite>();
        fill_NormalSkill_1 = m_gameobjectDic["fill_NormalSkill_1"].GetComponent<UISprite>();
        fill_NormalSkill_2 = m_gameobjectDic["fill_NormalSkill_2"].GetComponent<UISprite>();
        fill_NormalSkill_3 = m_gameobjectDic["fill_NormalSkill_3"].GetComponent<UISprite>();
        fill_NormalSkill_4 = m_gameobjectDic["fill_NormalSkill_4"].GetComponent<UISprite>();

        fill_btn_NormalSkill_1 = m_gameobjectDic["btn_NormalSkill_1"].GetComponent<UISprite>();
        fill_btn_NormalSkill_2 = m_gameobjectDic["btn_NormalSkill_2"].GetComponent<UISprite>();
        fill_btn_NormalSkill_3 = m_gameobjectDic["btn_NormalSkill_3"].GetComponent<UISprite>();
        fill_btn_NormalSkill_4 = m_gameobjectDic["btn_NormalSkill_4"].GetComponent<UISprite>();

        pic_plus_1 = m_gameobjectDic["pic_plus_1"].GetComponent<UISprite>();
        pic_plus_2 = m_gameobjectDic["pic_plus_2"].GetComponent<UISprite>();
        pic_plus_3 = m_gameobjectDic["pic_plus_3"].GetComponent<UISprite>();
        pic_plus_4 = m_gameobjectDic["pic_plus_4"].GetComponent<UISprite>();

        pic_roleBattle = m_gameobjectDic["pic_roleBattle"].GetComponent<UISprite>();
        group_attr_Star = m_gameobjectDic["attr_Star"];
        Group_details = m_gameobjectDic["Group_details"];
        // role_icon is the sprite on the object named btn_NormalSkill_4 (1). DeployItemInfo gives
        // it the piece icon, and Refresh_RoleStarUp uses its position as the start of the star
        // effect.
        role_icon = m_gameobjectDic["btn_NormalSkill_4 (1)"].GetComponent<UISprite>();
        // This click only reports a tap event and changes no state.
        m_gameobjectDic["fill_NormalSkill_4_BG"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_NormalSkill_4_BG(); }));

        // Child names are 1-based, so i = 0 reads lbl_Specia_UnlockInfo_Star_1.
        for (int i = 0; i < 5; i++)
        {
            lbl_Specia_UnlockInfo_Stars[i] = m_gameobjectDic[string.Format("lbl_Specia_UnlockInfo_Star_{0}", i + 1)].GetComponent<UISprite>();
        }
        // Builds four parallel ten-pip rows. Slot i of each array maps to the child named with
        // suffix i + 1.
        for (int i = 0; i < 10; i++)
        {
            pic_normalSkill_1[i] = m_gameobjectDic[string.Format("pic_Normal_1_skill_{0}", i + 1)].GetComponent<UISprite>();
            pic_normalSkill_2[i] = m_gameobjectDic[string.Format("pic_Normal_2_skill_{0}", i + 1)].GetComponent<UISprite>();
            pic_normalSkill_3[i] = m_gameobjectDic[string.Format("pic_Normal_3_skill_{0}", i + 1)].GetComponent<UISprite>();
            pic_normalSkill_4[i] = m_gameobjectDic[string.Format("pic_Normal_4_skill_{0}", i + 1)].GetComponent<UISprite>();
        }
        grid_Specia_UnlockInfo_Star = m_gameobjectDic["lbl_Specia_UnlockInfo_Star"].GetComponent<UIGrid>();
        lbl_Special_UnlockInfomation = m_gameobjectDic["lbl_Special_UnlockInfomation"]; ;
        pic_NormalIcon_1 = m_gameobjectDic["pic_NormalIcon_1"].GetComponent<UISprite>();
        pic_NormalIcon_2 = m_gameobjectDic["pic_NormalIcon_2"].GetComponent<UISprite>();
        pic_NormalIcon_3 = m_gameobjectDic["pic_NormalIcon_3"].GetComponent<UISprite>();
        pic_NormalIcon_4 = m_gameobjectDic["pic_NormalIcon_4"].GetComponent<UISprite>();
        Role_Icon = m_gameobjectDic["Role_Icon"].GetComponent<UISprite>();
        pic_UpNormalSkill_Star = m_gameobjectDic["pic_UpNormalSkill_Star"].GetComponent<UISprite>();
        pic_SpecialIcon = m_gameobjectDic["pic_Specia_Icon"].GetComponent<UISprite>();
        lbl_SpecialName = m_gameobjectDic["lbl_Specia_Name"].GetComponent<UILabel>();
        lbl_SpecialInfo = m_gameobjectDic["lbl_Specia_Info"].GetComponent<UILabel>();
        attr_SpecialSkill_BG_Null = m_gameobjectDic["attr_SpecialSkill_BG_Null"].GetComponent<UISprite>();
        attr_SpecialSkill_BG_Unlock = m_gameobjectDic["attr_SpecialSkill_BG_Unlock"].GetComponent<UISprite>();
        attr_SpecialSkill_BG_Unlocked = m_gameobjectDic["attr_SpecialSkill_BG_Unlocked"].GetComponent<UISprite>();
        pic_Icon_SpecialSkill = m_gameobjectDic["pic_Icon_SpecialSkill"].GetComponent<UISprite>();
        fill_Piece = m_gameobjectDic["fill_Piece"].GetComponent<UISprite>();
        lbl_Piece = m_gameobjectDic["lbl_Piece"].GetComponent<UILabel>();
        pic_skillIcon = m_gameobjectDic["pic_skillIcon"].GetComponent<UISprite>();
        lbl_NewSkillInfo = m_gameobjectDic["lbl_NewSkillInfo"].GetComponent<UILabel>();
        lbl_NewSkillName = m_gameobjectDic["lbl_NewSkillName"].GetComponent<UILabel>();
        lbl_UpNormalSkill = m_gameobjectDic["lbl_UpNormalSkill"].GetComponent<UILabel>();
        lbl_UpNormalSkill_Name = m_gameobjectDic["lbl_UpNormalSkill_Name"].GetComponent<UILabel>();
        lbl_UpNormalSkill_Lvl = m_gameobjectDic["lbl_UpNormalSkill_Lvl"].GetComponent<UILabel>();
        lbl_UpNormalSkill_Info = m_gameobjectDic["lbl_UpNormalSkill_Info"].GetComponent<UILabel>();
        lbl_UpNormalSkill_Star = m_gameobjectDic["lbl_UpNormalSkill_Star"].GetComponent<UILabel>();
        lbl_UpNormalSkill_StarNum = m_gameobjectDic["lbl_UpNormalSkill_StarNum"].GetComponent<UILabel>();
        lbl_LevelUp_On = m_gameobjectDic["lbl_LevelUp_On"].GetComponent<UILabel>();
        lbl_LevelUp_Off = m_gameobjectDic["lbl_LevelUp_Off"].GetComponent<UILabel>();

        Group_Special = m_gameobjectDic["Group_Special"];
        Group_NewSkill = m_gameobjectDic["Group_NewSkill"];
        // Both the popup object and its close button hide Group_NewSkill, so a tap anywhere on the
        // popup dismisses it.
        Group_NewSkill.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_CloseNewSkill(); }));
        m_gameobjectDic["btn_CloseNewSkill"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_CloseNewSkill(); }));
        group_SpecialSkill = m_gameobjectDic["attr_SpecialSkill"];
        Group_Unlock = m_gameobjectDic["Group_Unlock"];
        Group_Unlocked = m_gameobjectDic["Group_Unlocked"];
        Group_UpNormalSkill = m_gameobjectDic["Group_UpNormalSkill"];

        lbl_role_name = m_gameobjectDic["lbl_role_name"].GetComponent<UILabel>();
        lbl_NewSkillInfo_1 = m_gameobjectDic["lbl_NewSkillInfo (1)"].GetComponent<UILabel>();
        lbl_SkillS_Info = m_gameobjectDic["lbl_SkillS_Info"].GetComponent<UILabel>();

        btn_Fight = m_gameobjectDic["btn_Fight"].GetComponent<UIButton>();
        btn_Fighted = m_gameobjectDic["btn_Fighted"].GetComponent<UIButton>();
        btn_Fighted.onClick.Add(new EventDelegate(() => { OnClick_Fighted(); }));
        btn_LevelUpMax = m_gameobjectDic["btn_LevelUpMax"].GetComponent<UIButton>();
        btn_Fight.onClick.Add(new EventDelegate(() => { OnClick_Fight(); }));
        group_locked = m_gameobjectDic["pic_roleLock"];
        //==================

        //===================
        m_gameobjectDic["btn_CloseSpecialSkill"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_CloseSpSkill(); }));
        m_gameobjectDic["attr_SpecialSkill"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_SpecialSkill(); }));
        m_gameobjectDic["btn_NormalSkill_1"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_NormalSkill_1(); }));
        m_gameobjectDic["btn_NormalSkill_2"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_NormalSkill_2(); }));
        m_gameobjectDic["btn_NormalSkill_3"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_NormalSkill_3(); }));
        m_gameobjectDic["btn_NormalSkill_4"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_NormalSkill_4(); }));
        m_gameobjectDic["btn_CloseUpNormalSkill"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { OnClick_CloseUpNormalSkill(); }));
        btn_Unlock = m_gameobjectDic["btn_Unlock"].GetComponent<UIButton>();
        btn_Unlock.onClick.Add(new EventDelegate(() => { OnClick_Unlock(); }));
        btn_UpNormalSkill = m_gameobjectDic["btn_UpNormalSkill"].GetComponent<UIButton>();
        btn_UpNormalSkill.onClick.Add(new EventDelegate(() => { OnClick_UpNormalSkill(); }));
        btn_UpNormalSkill_Max = m_gameobjectDic["btn_UpNormalSkill_Max"].GetComponent<UIButton>();
        btn_UpNormalSkill_Max.onClick.Add(new EventDelegate(() => { OnClick_UpNormalSkill_Max(); }));
        btn_LevelUp = m_gameobjectDic["btn_LevelUp"].GetComponent<UIButton>();
        btn_LevelUp.onClick.Add(new EventDelegate(() => { OnClick_LevelUp(); }));
        #endregion
        // Creates one RoleItemModule per role record, parented under the grid's transform. The
        // list order here is the order that later loops walk.
        List<KeyValuePair<int, RoleDataElement>> list = ModuleManager.GetRoleDataModule().dicRole.KToList();
        for (int i = 0; i < list.Count; i++)
        {
            RoleItemModule item = new RoleItemModule(list[i].Value, uiGrid.transform);
            listRole.Add(item);
        }

        for (int i = 0; i < 5; i++)
        {
            stars[i] = m_gameobjectDic[string.Format("fill_Star{0}", i + 1)].GetComponent<UISprite>();
        }
        // Asks the grid to re-lay out the items just added.
        uiGrid.repositionNow = true;
        #endregion
        // Registers with the event manager under id 24, the only id that OperateEvent handles.
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(24, this);

        return m_gameobject;
    }


    /// <summary>
    /// The first open across all instances reparents the view and fixes panel depths. The static
    /// isInit makes every later open do nothing.
    /// </summary>
    public void ViewOpen()
    {
        if (!isInit)
        {
            isInit = true;
            // The first Then is empty. The real work runs only after two frames have passed.
            KAsync.Start().
                WaitForFrames(1).
            Then(() =>
            {
            }).WaitForFrames(1).Then(() =>
           {
               // Moves the root under the start screen's role container and zeroes its local
               // position and rotation, so it sits exactly at that container.
               m_gameobject.transform.parent = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetRoleView().transform;
               m_gameobject.transform.localPosition = Vector3.zero;
               m_gameobject.transform.localEulerAngles = Vector3.zero;
               // NGUI draws higher depths on top. This order puts Anchor_Center_Tips above the
               // role list, the list above Anchor_TopLeft, and that above Anchor_Center.
               m_gameobjectDic["UIScrollView_Role"].GetComponent<UIPanel>().depth = 11011;
               m_gameobjectDic["Anchor_TopLeft"].GetComponent<UIPanel>().depth = 11010;
               m_gameobjectDic["Anchor_Center"].GetComponent<UIPanel>().depth = 11009;
               m_gameobjectDic["Anchor_Center_Tips"].GetComponent<UIPanel>().depth = 11012;
               NGUITools.SetLayer(m_gameobject, 5);
           });
        }
    }

    public void ViewClose()
    {
    }



    //============
    #region 监听消息函数  -  EventSystem 回调
    /// <summary>
    ///  事件系统的回调接口 
    /// </summary>
    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    /// <summary>
    /// For id 24, redraws the details if a role is selected, then lets every list item run its own
    /// OnLanguageChange.
    /// </summary>
    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case 24:
                if (currItem != null && currItem.myElement != null)
                {
                    DeployItemInfo();
                }
                for (int i = 0; i < listRole.Count; i++)
                {
                    listRole[i].OnLanguageChange();
                }
                break;
        }
    }
    #endregion

    #region Refresh/On Event
    /// <summary>
    /// Waits one frame, then replays the click for the skill stored in upNormal_index. That
    /// re-reads the upgraded element and redraws the panel. An index of 0, which means no skill was
    /// clicked yet, does nothing.
    /// </summary>
    void Refresh_RoleUpNormalSkill(object mValue)
    {
        KAsync.Start().
        WaitForFrames(1).
        Then(() =>
        {
            switch (upNormal_index)
            {
                case 1:
                    OnClick_NormalSkill_1();
                    break;
                case 2:
                    OnClick_NormalSkill_2();
                    break;
                case 3:
                    OnClick_NormalSkill_3();
                    break;
                case 4:
                    OnClick_NormalSkill_4();
                    break;
            }
        });
    }

    void OnClick_UpNormalSkill_Max()
    {
    }

    /// <summary>
    /// Shared state for the upgrade panel. It is written by OnClick_NormalSkill_1 through _4 and
    /// read by DeployUpNormalView and OnClick_UpNormalSkill.
    /// </summary>
    int upNormal_index;
    float upNormal_currSkill_Value;
    int upNormal_currSkill_Level, upNormal_CurrHighest, upNormal_Highest, upNormal_Cost;
    LocalModels.Bean.Role_skill_Normal currNormalSkill;
    string upNormal_Icon;

    /// <summary>
    /// Acts only while the level is below the currently reachable highest. Any upgrade then goes
    /// through the element inside the consumption callback.
    /// </summary>
    void OnClick_UpNormalSkill()
    {
        if (upNormal_currSkill_Level < upNormal_CurrHighest)
        {
            // The cost is passed negated, so 20 becomes -20. UpNormalSkill runs only if the
            // callback reports success.
            ViewTools.DoConsumption(upNormal_Cost * -1, CurrencyType.star, (isSucc) =>
            {
                if (isSucc)
                    currItem.myElement.UpNormalSkill(upNormal_index);
            });
        }
    }

    void OnClick_CloseUpNormalSkill()
    {
        Group_UpNormalSkill.SetActive(false);
    }

    /// <summary>
    /// Opens the special-skill popup only when the role has a special skill. Otherwise the tap does
    /// nothing.
    /// </summary>
    void OnClick_SpecialSkill()
    {
        if (currItem.myElement.skill_Special != null)
        {
            Group_Special.SetActive(true);
            pic_SpecialIcon.spriteName = currItem.myElement.skill_Special.icon;
            lbl_SpecialName.text = LanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillName);
            lbl_SpecialInfo.text = LanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillDescribe);
            // The unlock hint is shown only while the special skill is still locked.
            lbl_Special_UnlockInfomation.SetActive(!currItem.myElement.IsunLock_skillSpecial);

            for (int i = 0; i < 5; i++)
            {
                // With unLock_skillSpecial_Star = 3, stars 0 to 2 are shown and 3 to 4 are hidden.
                // The grid reposition below closes the gaps.
                lbl_Specia_UnlockInfo_Stars[i].gameObject.SetActive(i < currItem.myElement.roleData.unLock_skillSpecial_Star);
            }
            grid_Specia_UnlockInfo_Star.repositionNow = true;
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_SpecalSkill, currItem.myElement.skill_Special.ID.ToString());
        }
    }

    /// <summary>
    /// Returns early for a locked role. Otherwise it loads slot 1's level, caps, value and cost
    /// into the shared fields and opens the panel.
    /// </summary>
    void OnClick_NormalSkill_1()
    {
        if (!currItem.myElement.IsUnLock) return;
        upNormal_index = 1;
        upNormal_currSkill_Value = currItem.myElement.attr_SkillValues_1;
        upNormal_currSkill_Level = currItem.myElement.attr_SkillNormal_1;
        upNormal_CurrHighest = currItem.myElement.attr_CurrHighest_1;
        upNormal_Highest = currItem.myElement.attr_Highest_1;
        currNormalSkill = currItem.myElement.skill_n1;
        // skillNeed holds one cost per level, separated by ';'. For example, "10;20;40" at level 1
        // gives a cost of 20.
        string[] temp = currNormalSkill.skillNeed.Split(';');
        // If the level is at or past the number of costs, upNormal_Cost keeps whatever value it
        // held before.
        if (upNormal_currSkill_Level < temp.Length)
        {
            upNormal_Cost = int.Parse(temp[upNormal_currSkill_Level]);
        }
        DeployUpNormalView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill, upNormal_index.ToString());
    }
    /// <summary>
    /// Does the same as OnClick_NormalSkill_1 for slot 2.
    /// </summary>
    void OnClick_NormalSkill_2()
    {
        if (!currItem.myElement.IsUnLock) return;
        upNormal_index = 2;
        upNormal_currSkill_Value = currItem.myElement.attr_SkillValues_2;
        upNormal_currSkill_Level = currItem.myElement.attr_SkillNormal_2;
        upNormal_CurrHighest = currItem.myElement.attr_CurrHighest_2;
        upNormal_Highest = currItem.myElement.attr_Highest_2;
        currNormalSkill = currItem.myElement.skill_n2;
        string[] temp = currNormalSkill.skillNeed.Split(';');
        if (upNormal_currSkill_Level < temp.Length)
        {
            upNormal_Cost = int.Parse(temp[upNormal_currSkill_Level]);
        }
        DeployUpNormalView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill, upNormal_index.ToString());
    }
    /// <summary>
    /// Does the same as OnClick_NormalSkill_1 for slot 3.
    /// </summary>
    void OnClick_NormalSkill_3()
    {
        if (!currItem.myElement.IsUnLock) return;
        upNormal_index = 3;
        upNormal_currSkill_Value = currItem.myElement.attr_SkillValues_3;
        upNormal_currSkill_Level = currItem.myElement.attr_SkillNormal_3;
        upNormal_CurrHighest = currItem.myElement.attr_CurrHighest_3;
        upNormal_Highest = currItem.myElement.attr_Highest_3;
        currNormalSkill = currItem.myElement.skill_n3;
        string[] temp = currNormalSkill.skillNeed.Split(';');
        if (upNormal_currSkill_Level < temp.Length)
        {
            upNormal_Cost = int.Parse(temp[upNormal_currSkill_Level]);
        }
        DeployUpNormalView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill, upNormal_index.ToString());
    }
    /// <summary>
    /// Does the same as OnClick_NormalSkill_1 for slot 4.
    /// </summary>
    void OnClick_NormalSkill_4()
    {
        if (!currItem.myElement.IsUnLock) return;
        upNormal_index = 4;
        upNormal_currSkill_Value = currItem.myElement.attr_SkillValues_4;
        upNormal_currSkill_Level = currItem.myElement.attr_SkillNormal_4;
        upNormal_CurrHighest = currItem.myElement.attr_CurrHighest_4;
        upNormal_Highest = currItem.myElement.attr_Highest_4;
        currNormalSkill = currItem.myElement.skill_n4;
        string[] temp = currNormalSkill.skillNeed.Split(';');
        if (upNormal_currSkill_Level < temp.Length)
        {
            upNormal_Cost = int.Parse(temp[upNormal_currSkill_Level]);
        }
        DeployUpNormalView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill, upNormal_index.ToString());
    }

    /// <summary>
    /// Fills the upgrade popup from the upNormal_* fields and currNormalSkill, so one of the
    /// OnClick_NormalSkill methods must run first. It then picks one of three button states.
    /// </summary>
    void DeployUpNormalView()
    {
        Group_UpNormalSkill.SetActive(true);
        btn_UpNormalSkill.gameObject.SetActive(true);
        btn_UpNormalSkill_Max.gameObject.SetActive(false);
        lbl_UpNormalSkill_Name.text = string.Format("{0}", LanguageManager.GetInfoByID(currNormalSkill.skillName), upNormal_currSkill_Level);
        // Appends +1 in an NGUI color tag unless the level has reached upNormal_Highest. For
        // example, level 3 with a highest of 10 shows "Lv.3 +1".
        lbl_UpNormalSkill_Lvl.text = string.Format("Lv.{0} [00FF41FF]{1}[-]", upNormal_currSkill_Level, upNormal_currSkill_Level >= upNormal_Highest ? string.Empty : "+1");

        // The literal XXXX in the localized description is replaced by the current value, wrapped
        // in a color tag.
        string sourceStr = LanguageManager.GetInfoByID(currNormalSkill.skillDescribe).Replace("XXXX", "[00FF41FF]" + upNormal_currSkill_Value.ToString() + "[-]");
        float aftervalue = currItem.myElement.GetNextSkillValue(upNormal_index);
        // A next value of 0 shows no increase. Otherwise the difference is rounded to two places,
        // so 1.5 going to 1.75 shows +0.25.
        string addStr = aftervalue == 0 ? string.Empty : string.Format("[00FF41FF]+{0}[-]", Math.Round(aftervalue - upNormal_currSkill_Value, 2));
        lbl_UpNormalSkill_Info.text = string.Format("{0} {1}", sourceStr, addStr);

        lbl_UpNormalSkill_Star.text = currItem.myElement.attr_Star.ToString();
        lbl_UpNormalSkill_StarNum.text = upNormal_Cost.ToString();

        // First branch: upgradable now, and enabled only if enough stars are held. Second branch:
        // reachable only after the cap rises, so the button is disabled. Third branch: the skill
        // is at its highest and the max button replaces the upgrade button. For example, level 3
        // with CurrHighest 3 and Highest 10 takes the second branch.
        if (upNormal_currSkill_Level < upNormal_CurrHighest)
        {
            if (ViewTools.IsenoughConsumption(CurrencyType.star, upNormal_Cost * -1))
            {
                btn_UpNormalSkill.isEnabled = true;
                // Only argument 1 is used by the format, so the label shows the localized text
                // without the cost.
                lbl_UpNormalSkill.text = string.Format("{1}", upNormal_Cost, LanguageManager.GetInfoByID(1034));
            }
            else
            {
                btn_UpNormalSkill.isEnabled = false;
                lbl_UpNormalSkill.text = string.Format("{1}", upNormal_Cost, LanguageManager.GetInfoByID(1034));
            }
        }
        else if (upNormal_currSkill_Level < upNormal_Highest)
        {
            btn_UpNormalSkill.isEnabled = false;
            lbl_UpNormalSkill.text = LanguageManager.GetInfoByID(1035);
        }
        else
        {
            btn_UpNormalSkill_Max.gameObject.SetActive(true);
            btn_UpNormalSkill.gameObject.SetActive(false);
            lbl_UpNormalSkill.text = LanguageManager.GetInfoByID(1036);
        }

        pic_UpNormalSkill_Star.spriteName = currNormalSkill.icon;

    }

    void OnClick_CloseSpSkill()
    {
        Group_Special.SetActive(false);
    }

    void OnClick_CloseNewSkill()
    {
        Group_NewSkill.SetActive(false);
    }

    /// <summary>
    /// Stores this role as the selected one in the role data module and plays a sound. The
    /// Fight/Fighted buttons are refreshed the next time DeployItemInfo runs.
    /// </summary>
    void OnClick_Fight()
    {
        ModuleManager.GetRoleDataModule().SetRoleSelectedID(currItem.myElement.roleData.ID);
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_Battle);
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_available_02_sound", 1f);
    }

    void OnClick_Fighted()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_StandBy);
    }

    /// <summary>
    /// Unlocking is left to the element. Any redraw depends on events it raises.
    /// </summary>
    void OnClick_Unlock()
    {
        currItem.myElement.DoUnlock();
    }

    void OnClick_NormalSkill_4_BG()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_Pieces);
    }

    /// <summary>
    /// Star-up is left to the element. The Refresh_RoleStarUp event then plays the effect.
    /// </summary>
    void OnClick_LevelUp()
    {
        currItem.myElement.DoStarUp();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_LevelUp);
    }


    /// <summary>
    /// The event value is cast to RoleItemModule. A value of any other type gives null, and
    /// DeployItemInfo then returns without drawing.
    /// </summary>
    void On_SelectUIRoleItem(object mValue)
    {
        currItem = mValue as RoleItemModule;
        DeployItemInfo();
    }

    /// <summary>
    /// Shows the new-skill popup if this star unlocked one, disables level-up, and flies a pooled
    /// effect from role_icon to the new star.
    /// </summary>
    void Refresh_RoleStarUp(object mValue)
    {

        // This popup reads skill_Special without a null check, so it relies on IsNewSkillStar
        // being true only for roles that have one.
        if (currItem.myElement.IsNewSkillStar)
        {
            Group_NewSkill.SetActive(true);
            pic_skillIcon.spriteName = currItem.myElement.skill_Special.icon;
            lbl_NewSkillInfo.text = LanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillDescribe);
            lbl_NewSkillName.text = LanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillName);
            lbl_NewSkillInfo_1.text = LanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillDescribe);
        }

        btn_LevelUp.isEnabled = false;

        // attr_Star is 1-based and must be between 1 and 5. A star count of 3 targets stars[2].
        Transform _parent = stars[currItem.myElement.attr_Star - 1].transform;
        Transform _effect = PoolManager.instance.poolEffect.DoSpawnNew("UIEffect_RoleUpStars", null, 0.9f);
        // The effect is parented to the star's grandparent. That makes its localPosition
        // comparable with _parent.parent.localPosition, the tween target below.
        _effect.parent = _parent.parent.parent;
        _effect.position = role_icon.transform.position;
        // Each step waits for the end of a frame. The steps set the layer and deactivate, then
        // reactivate, then set up the tween, in that order.
        KAsync.Start().
        WaitForEndOfFrame().
        Then(() =>
        {
            NGUITools.SetLayer(_effect.gameObject, 5);
            _effect.gameObject.SetActive(false);
        }).
        WaitForEndOfFrame().
        Then(() =>
        {
            _effect.gameObject.SetActive(true);
        }).
        WaitForEndOfFrame().
        Then(() =>
        {
            // The tween runs from the role_icon position, expressed locally, to the local position
            // of the star's parent.
            TweenPosition _tween = _effect.GetComponent<TweenPosition>();
            _effect.position = role_icon.transform.position;
            _tween.from = _effect.localPosition;
            _tween.to = _parent.parent.localPosition;
            te_UpStar = ViewTools.PlayTweenElement(te_UpStar, _effect, TweentriggerType._onRefresh);
        });


    }

    #endregion

    /// <summary>
    /// Lets every list item run its own OnOpenView.
    /// </summary>
    public void OnSelectRole()
    {
        for (int i = 0; i < listRole.Count; i++)
        {
            listRole[i].OnOpenView();
        }
    }
    /// <summary>
    /// Rebuilds the whole detail panel from currItem.myElement. It returns at once when nothing is
    /// selected.
    /// </summary>
    public void DeployItemInfo()
    {
        if (currItem == null || currItem.myElement == null) return;
        // For example, 3 stars with a starMax of 5 gives a fill of 0.6.
        fill_Star.fillAmount = (float)currItem.myElement.attr_Star / (float)currItem.myElement.roleData.starMax;

        // The bar shows the current level out of the absolute highest. For example, level 4 of 10
        // gives 0.4.
        fill_NormalSkill_1.fillAmount = (float)currItem.myElement.attr_SkillNormal_1 / (float)currItem.myElement.attr_Highest_1;
        fill_NormalSkill_2.fillAmount = (float)currItem.myElement.attr_SkillNormal_2 / (float)currItem.myElement.attr_Highest_2;
        fill_NormalSkill_3.fillAmount = (float)currItem.myElement.attr_SkillNormal_3 / (float)currItem.myElement.attr_Highest_3;
        fill_NormalSkill_4.fillAmount = (float)currItem.myElement.attr_SkillNormal_4 / (float)currItem.myElement.attr_Highest_4;

        // The button fill shows the currently reachable cap out of the absolute highest.
        fill_btn_NormalSkill_1.fillAmount = (float)currItem.myElement.attr_CurrHighest_1 / (float)currItem.myElement.attr_Highest_1;
        fill_btn_NormalSkill_2.fillAmount = (float)currItem.myElement.attr_CurrHighest_2 / (float)currItem.myElement.attr_Highest_2;
        fill_btn_NormalSkill_3.fillAmount = (float)currItem.myElement.attr_CurrHighest_3 / (float)currItem.myElement.attr_Highest_3;
        fill_btn_NormalSkill_4.fillAmount = (float)currItem.myElement.attr_CurrHighest_4 / (float)currItem.myElement.attr_Highest_4;
        pic_NormalIcon_1.spriteName = currItem.myElement.skill_n1.icon;
        pic_NormalIcon_2.spriteName = currItem.myElement.skill_n2.icon;
        pic_NormalIcon_3.spriteName = currItem.myElement.skill_n3.icon;
        pic_NormalIcon_4.spriteName = currItem.myElement.skill_n4.icon;
        if (currItem.myElement.skill_Special != null)
        {
            pic_Icon_SpecialSkill.spriteName = currItem.myElement.skill_Special.icon;
        }
        // Exactly one of the unlocked and locked groups is shown.
        Group_Unlocked.SetActive(currItem.myElement.IsUnLock);
        Group_Unlock.SetActive(!currItem.myElement.IsUnLock);
        // Exactly one of Fight and Fighted is shown, depending on whether this role is the stored
        // selection.
        bool isSelected = currItem.myElement.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID;
        btn_Fight.gameObject.SetActive(!isSelected);
        btn_Fighted.gameObject.SetActive(isSelected);

        // At max star the level-up button is swapped for its max variant.
        btn_LevelUpMax.gameObject.SetActive(currItem.myElement.IsMaxStar);
        btn_LevelUp.gameObject.SetActive(!currItem.myElement.IsMaxStar);

        if (currItem != null)
        {
            // Shows pieces held over pieces needed. For example, 30/50 with a fill of 0.6.
            lbl_Piece.text = string.Format("{0}/{1}", currItem.myElement.PieceNum, currItem.myElement.levelUpData.pieceNum);
            fill_Piece.fillAmount = (float)currItem.myElement.PieceNum / (float)currItem.myElement.levelUpData.pieceNum;
        }
        // The plus marks follow NormalSkillCanUp for each slot, 1 to 4.
        pic_plus_1.gameObject.SetActive(currItem.myElement.NormalSkillCanUp(1));
        pic_plus_2.gameObject.SetActive(currItem.myElement.NormalSkillCanUp(2));
        pic_plus_3.gameObject.SetActive(currItem.myElement.NormalSkillCanUp(3));
        pic_plus_4.gameObject.SetActive(currItem.myElement.NormalSkillCanUp(4));


        if (currItem != null)
        {
            // Star i is shown when attr_Star is at least i + 1. With 3 stars, stars 0 to 2 show.
            for (int i = 0; i < 5; i++)
            {
                if (stars[i] != null)
                    stars[i].gameObject.SetActive(currItem.myElement.attr_Star >= i + 1);
            }
            role_icon.spriteName = ModuleManager.GetRoleDataModule().GetPieceIconAsRoleID(currItem.myElement.roleData.ID);
        }

        Role_Icon.spriteName = currItem.myElement.roleData.icon;
        lbl_role_name.text = LanguageManager.GetInfoByID(currItem.myElement.roleData.roleName);
        lbl_SkillS_Info.text = currItem.myElement.skill_Special == null ? string.Empty : LanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillName);
        // All special-skill backgrounds are hidden first, then exactly one is re-enabled: Null
        // when there is no skill, otherwise Unlocked or Unlock.
        attr_SpecialSkill_BG_Null.gameObject.SetActive(false);
        attr_SpecialSkill_BG_Unlock.gameObject.SetActive(false);
        attr_SpecialSkill_BG_Unlocked.gameObject.SetActive(false);
        pic_Icon_SpecialSkill.gameObject.SetActive(false);
        if (currItem.myElement.skill_Special != null)
        {
            pic_Icon_SpecialSkill.gameObject.SetActive(true);
            if (currItem.myElement.IsunLock_skillSpecial)
            {
                attr_SpecialSkill_BG_Unlocked.gameObject.SetActive(true);
            }
            else
            {
                attr_SpecialSkill_BG_Unlock.gameObject.SetActive(true);
            }
        }
        else
        {
            attr_SpecialSkill_BG_Null.gameObject.SetActive(true);
        }

        // The level-up button and its on/off labels both follow canLevelUp.
        btn_LevelUp.isEnabled = currItem.myElement.canLevelUp;
        btn_Unlock.isEnabled = currItem.myElement.canUnlock;
        lbl_LevelUp_On.gameObject.SetActive(currItem.myElement.canLevelUp);
        lbl_LevelUp_Off.gameObject.SetActive(!currItem.myElement.canLevelUp);
        // Pip i is visible below CurrHighest. It takes jindutiao_02 below the current level and
        // jindutiao_01 otherwise. For example, level 4 with CurrHighest 6 gives pips 0–3 as _02,
        // pips 4–5 as _01, and pips 6–9 hidden.
        for (int i = 0; i < 10; i++)
        {
            pic_normalSkill_1[i].gameObject.SetActive(currItem.myElement.attr_CurrHighest_1 > i);
            pic_normalSkill_2[i].gameObject.SetActive(currItem.myElement.attr_CurrHighest_2 > i);
            pic_normalSkill_3[i].gameObject.SetActive(currItem.myElement.attr_CurrHighest_3 > i);
            pic_normalSkill_4[i].gameObject.SetActive(currItem.myElement.attr_CurrHighest_4 > i);

            if (currItem.myElement.attr_SkillNormal_1 > i)
            {
                pic_normalSkill_1[i].spriteName = "jindutiao_02";
            }
            else if (currItem.myElement.attr_CurrHighest_1 > i)
            {
                pic_normalSkill_1[i].spriteName = "jindutiao_01";
            }

            if (currItem.myElement.attr_SkillNormal_2 > i)
            {
                pic_normalSkill_2[i].spriteName = "jindutiao_02";
            }
            else if (currItem.myElement.attr_CurrHighest_2 > i)
            {
                pic_normalSkill_2[i].spriteName = "jindutiao_01";
            }

            if (currItem.myElement.attr_SkillNormal_3 > i)
            {
                pic_normalSkill_3[i].spriteName = "jindutiao_02";
            }
            else if (currItem.myElement.attr_CurrHighest_3 > i)
            {
                pic_normalSkill_3[i].spriteName = "jindutiao_01";
            }

            if (currItem.myElement.attr_SkillNormal_4 > i)
            {
                pic_normalSkill_4[i].spriteName = "jindutiao_02";
            }
            else if (currItem.myElement.attr_CurrHighest_4 > i)
            {
                pic_normalSkill_4[i].spriteName = "jindutiao_01";
            }
        }

        //背景图的选中状态
        if (currItem.myElement.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID)
        {
            // Plays the selected tween on the battle marker when this role is the stored
            // selection, and clears it with the unselect trigger otherwise.
            te_roleBattle = ViewTools.PlayTweenElement(te_roleBattle, pic_roleBattle.transform, TweentriggerType._selected, 1);

        }
        else
        {
            te_roleBattle = ViewTools.ClearTweenElement(te_roleBattle, pic_roleBattle.transform, TweentriggerType._unSelect, 1);

        }

        // The lock overlay shows only for locked roles.
        group_locked.SetActive(!currItem.myElement.IsUnLock);

        // Plays the refresh tween on the details group on each redraw.
        te_RefreshDetails = ViewTools.PlayTweenElement_Once(te_RefreshDetails, Group_details.transform, TweentriggerType._onRefresh);

    }

    #region 语言切换
    /// <summary>
    ///  事件系统的回调接口 语言切换
    /// 因为在事件系统的回调中调用可能存在文件尚未加载的问题所以这里做一下过渡更换由主程统一处理语言切换
    /// 界面Label 之类的也在语言对比工具的管理类Update 中改变文字
    /// </summary>
    public void OnLanguageChange()
    {

    }

    public void OnLanguageChange(LanguageType languageType)
    {

    }
    #endregion

    /// <summary>
    /// Cant drag the main view to left or right, when this method return true;
    /// </summary>
    public bool CantDrag()
    {
        // Returns true while the special-skill, new-skill or skill-upgrade popup is open.
        return Group_Special.activeSelf || Group_NewSkill.activeSelf || Group_UpNormalSkill.activeSelf;
    }
}
