/*
 * Builds one role card in a role selection list and keeps it in step with role data through
 * events. The constructor instantiates the card prefab under the given parent and caches its
 * widgets by child name. It then subscribes to selection, unlock, star, skill and piece events and
 * runs each refresh once so the card matches current data. Which name label, board sprite, star
 * backgrounds and group layout appear depends on whether the role is unlocked and whether its ID
 * equals RoleSelectedID. Several handlers raise On_SelectUIRoleItem with this card.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单个物体list
/// </summary>
public class RoleItemModule
{
    /// <summary>
    /// The role this card shows. DeployStar replaces it with a fresh element after a star-up, and
    /// every later check reads from it.
    /// </summary>
    public RoleDataElement myElement;
    public UIToggle tog;
    UISprite fill_Star;
    GameObject group_isSelect;
    Transform group_Left;
    Transform group_Right;
    Transform Anchor_Right;
    Transform Anchor_Left;
    UISprite ground_Min;
    UISprite ground_Max;
    UISprite Role_Item_RadPiont;
    TweenElement te_Select;
    TweenElement te_dataSelect;
    UILabel lbl_Name_unselect;
    UILabel lbl_Name_selected;
    UILabel lbl_Name_locked;
    UISprite pic_RoleUI_Item;
    GameObject group_locked;
    /// <summary>
    /// Five star fill sprites and five star backgrounds, bound to children fill_Star1..5 and
    /// pic_star1..5_bg.
    /// </summary>
    UISprite[] stars = new UISprite[5];
    UISprite[] star_bgs = new UISprite[5];
    UICenterOnClick centerOnClick;
    GameObject m_gameobject;
    /// <summary>
    /// The constructor replaces this empty dictionary with the result of collectAllGameObjects.
    /// </summary>
    Dictionary<string, GameObject> dic_Obj = new Dictionary<string, GameObject>();
    public RoleItemModule(RoleDataElement mRole, Transform mParent)
    {
        myElement = mRole;
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIRoleUI_ItemView"));
        // Setting parent keeps the world transform, so local position and scale are reset to place
        // the card at the parent's origin at unit scale.
        m_gameobject.transform.parent = mParent;
        m_gameobject.transform.localPosition = Vector3.zero;
        m_gameobject.transform.localScale = Vector3.one;
        dic_Obj = ViewTools.collectAllGameObjects(m_gameobject);

        centerOnClick = m_gameobject.GetComponent<UICenterOnClick>();

        group_locked = dic_Obj["Role_Item_Lock"];
        dic_Obj["pic_Icon"].GetComponent<UISprite>().spriteName = myElement.roleData.icon;

        lbl_Name_unselect = dic_Obj["lbl_Name_unselect"].GetComponent<UILabel>();
        lbl_Name_selected = dic_Obj["lbl_Name_selected"].GetComponent<UILabel>();
        lbl_Name_locked = dic_Obj["lbl_Name_locked"].GetComponent<UILabel>();
        lbl_Name_unselect.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_selected.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_locked.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);

        group_isSelect = dic_Obj["group_isSelect"];
        group_Left = dic_Obj["group_Left"].transform;
        group_Right = dic_Obj["group_Right"].transform;
        Anchor_Right = dic_Obj["Anchor_Right"].transform;
        Anchor_Left = dic_Obj["Anchor_Left"].transform;
        ground_Min = dic_Obj["ground_Min"].GetComponent<UISprite>();
        ground_Max = dic_Obj["ground_Max"].GetComponent<UISprite>();
        Role_Item_RadPiont = dic_Obj["Role_Item_RadPiont"].GetComponent<UISprite>();
        // The board sprite is the parent of Role_Item_RadPiont; DeployUnlock swaps its image.
        pic_RoleUI_Item = Role_Item_RadPiont.transform.parent.GetComponent<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            stars[i] = dic_Obj[string.Format("fill_Star{0}", (i + 1))].GetComponent<UISprite>();
            star_bgs[i] = dic_Obj[string.Format("pic_star{0}_bg", (i + 1))].GetComponent<UISprite>();
        }
        // Star state is set before the selection refresh, which calls DeployStarsBG and reads
        // myElement.
        DeployStar(myElement);

        tog = m_gameobject.GetComponent<UIToggle>();
        tog.onChange.Add(new EventDelegate(OnToggleChange));
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleSelectedID, Refresh_RoleSelectedID);
        Refresh_RoleSelectedID(ModuleManager.GetRoleDataModule().RoleSelectedID);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUnlock, Refresh_RoleUnlock);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleStarUp, Refresh_RoleStarUp);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUpNormalSkill, Refresh_RoleUpNormalSkill);


        // Only the selected role's card switches its toggle on here; other cards keep the prefab's
        // value.
        if (myElement.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID)
        {
            tog.value = true;
        }

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshRolePiece, e_RefreshRolePiece);
        e_RefreshRolePiece(null);


        DeployName(myElement);
        DeployUnlock(myElement);


    }

    void e_RefreshRolePiece(object mValue)
    {
        // The marker shows only when the role data module reports HaveCanUnlock for this ID; the
        // payload is not read.
        Role_Item_RadPiont.gameObject.SetActive(ModuleManager.GetRoleDataModule().GetRoleAsID(myElement.roleData.ID).HaveCanUnlock());
    }

    void OnToggleChange()
    {
        int SelectedID = ModuleManager.GetRoleDataModule().RoleSelectedID;
        // ground_Max follows the stored RoleSelectedID, not the toggle, so a toggled card that is
        // not the stored selection keeps it hidden.
        ground_Max.gameObject.SetActive(SelectedID == myElement.roleData.ID);
        if (tog.value)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
            // Tween group 0 tracks toggle state in te_Select, while group 1 tracks stored
            // selection in te_dataSelect, so the two animations are handled separately.
            te_Select = ViewTools.PlayTweenElement(te_Select, m_gameobject.transform, TweentriggerType._selected, 0);
        }
        else
        {
            te_Select = ViewTools.ClearTweenElement(te_Select, m_gameobject.transform, TweentriggerType._unSelect, 0);
        }
       
    }
    void Refresh_RoleUnlock(object mObject)
    {
        // Every card redraws its name and lock display on any unlock, but only the unlocked role's
        // card announces itself.
        int _id = (int)mObject;
        if (_id == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);

        }
        DeployName(myElement);
        DeployUnlock(myElement);
    }
    void Refresh_RoleStarUp(object mObject)
    {
        int _id = (int)mObject;
        if (_id == myElement.roleData.ID)
        {
            // After 0.9 seconds, reloads this role's element from the data module and redraws its
            // stars.
            KEngine.KAsync.Start().WaitForSeconds(.9f).Then(()=>
            {
                DeployStar(ModuleManager.GetRoleDataModule().GetRoleAsID(_id));
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
            });
           
        }
    }


    /// <summary>
    /// 部署星级
    /// </summary>
    void DeployStar(RoleDataElement mElement)
    {
        myElement = mElement;
        for (int i = 0; i < 5; i++)
        {
            // A star is visible when attr_Star is at least its 1-based position. For example,
            // attr_Star 3 shows stars 1 to 3 and hides 4 and 5; values above 5 show all five.
            stars[i].gameObject.SetActive(myElement.attr_Star >= i+1);
        }
    }

    void Refresh_RoleSelectedID(object mObject)
    {
        int roleID = (int)mObject;
        group_isSelect.SetActive(roleID == myElement.roleData.ID);
        ground_Max.gameObject.SetActive(roleID == myElement.roleData.ID);

        if (roleID == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
            // For the selected card, the left and right groups swap anchors and Anchor_Left moves
            // to x -50. Otherwise they return to their own anchors with Anchor_Left at x -40.
            group_Left.parent = Anchor_Right;
            group_Left.localPosition = Vector3.zero;
            group_Right.parent = Anchor_Left;
            group_Right.localPosition = Vector3.zero;
            Anchor_Left.localPosition = new Vector3(-50, Anchor_Left.localPosition.y, Anchor_Left.localPosition.z);

            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_RoleIcon, roleID.ToString());
            te_dataSelect = ViewTools.PlayTweenElement(te_dataSelect, m_gameobject.transform, TweentriggerType._selected, 1);
        }
        else
        {
            te_dataSelect = ViewTools.ClearTweenElement(te_dataSelect, m_gameobject.transform, TweentriggerType._unSelect, 1);
            group_Left.parent = Anchor_Left;
            group_Left.localPosition = Vector3.zero;
            group_Right.parent = Anchor_Right;
            group_Right.localPosition = Vector3.zero;
            Anchor_Left.localPosition = new Vector3(-40, Anchor_Left.localPosition.y, Anchor_Left.localPosition.z);
        }
        DeployName(myElement);

        DeployStarsBG();
    }

    void Refresh_RoleUpNormalSkill(object mObject)
    {
        int rid = (int)mObject;
        if (rid == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
        }
    }

    /// <summary>
    /// Reloads all three name labels from roleName; which one is visible is left to DeployName.
    /// </summary>
    public void OnLanguageChange()
    {
        lbl_Name_unselect.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_selected.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_locked.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
    }

    /// <summary>
    /// 处理界面上显示的名称
    /// </summary>
    void DeployName(RoleDataElement mElement)
    {
        lbl_Name_locked.gameObject.SetActive(false);
        lbl_Name_selected.gameObject.SetActive(false);
        lbl_Name_unselect.gameObject.SetActive(false);
        // Exactly one name label ends up visible. Locked takes priority over selected, and
        // selected over unselected.
        if (!mElement.IsUnLock)
        {
            lbl_Name_locked.gameObject.SetActive(true);
        }
        else if (ModuleManager.GetRoleDataModule().RoleSelectedID == mElement.roleData.ID)
        {
            lbl_Name_selected.gameObject.SetActive(true);
        }
        else
        {
            lbl_Name_unselect.gameObject.SetActive(true);
        }
    }
    void DeployUnlock(RoleDataElement mElement)
    {
        // Unlocked roles use roleUI_board2. Locked roles use roleUI_board8 and show the lock
        // group.
        pic_RoleUI_Item.spriteName = mElement.IsUnLock ? "roleUI_board2" : "roleUI_board8";
        group_locked.SetActive(!mElement.IsUnLock);
        DeployStarsBG();
    }
    void DeployStarsBG()
    {
        // All five backgrounds get the same sprite: DJXX2_01 when selected, DJXX2_02 when unlocked
        // but not selected, DJXX2_03 when locked.
        for (int i = 0; i < star_bgs.Length; i++)
        {
            if (myElement.IsUnLock)
            {
                if (myElement.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID)
                {
                    star_bgs[i].spriteName = "DJXX2_01";
                }
                else
                {
                    star_bgs[i].spriteName = "DJXX2_02";
                }
            }
            else
            {
                star_bgs[i].spriteName = "DJXX2_03";
            }
        }
    }
    public void OnOpenView()
    {
        // Only the selected role's card acts here: it turns its toggle on, reruns OnToggleChange
        // and centres itself through SelectMe.
        if (myElement == null)
            return;
        if (myElement.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID)
        {
            tog.value = true;
            OnToggleChange();
            centerOnClick.SelectMe();
        }
    }
}
