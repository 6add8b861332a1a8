/*
 * Builds the role-selection carousel: one holder object per role id, each with a barrel-less
 * cannon and a role model under it. Only the selected role is shown, and the whole container moves
 * when the player swipes. Awake builds everything from the game data module and subscribes to the
 * selected-id refresh event, which OnDestroy removes. UpdateMove steps m_selectId and tweens the
 * container, and isDraging blocks further swipes until the tween calls back. The other public
 * methods re-evaluate lock states after unlocks or gift openings, rebuild the roles, or strip
 * everything down to the selected cannon.
 */
using System.Collections.Generic;
using UnityEngine;
using KEngine;
using LocalModels.Bean;

public class SelectRoleBehaviourScript : MonoBehaviour
{
    /// <summary>
    /// A 1-based role id. Holder objects are named "Cannon" plus the id, and Clear matches on that
    /// name.
    /// </summary>
    public int m_selectId;

    public int m_roleCount;

    BoomStatic firstCannonFixed;

    private bool isDraging = false;

    private float m_speed = 100.0f;

    List<GameObject> cannonList = new List<GameObject>();
    List<GameObject> roleList = new List<GameObject>();
    private float m_distance = 2.0f;

    void Awake()
    {
        CreateRoles();
        MatchPosition();
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleSelectedID, Refresh_RoleSelectedID);
    }
    void Start()
    {
        // The local position is applied one frame later, so it overrides the world x that
        // MatchSelectedPosition set during Awake.
        KAsync.Start().WaitForFrames(1).Then(() =>
        {
            this.transform.localPosition = new Vector3(0, -1.11f, 0);
        });
    }
    public GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }
    /// <summary>
    /// m_roleCount depends on PullNextDay, but RoleBorn builds every role up to GetRoleCount
    /// regardless of it.
    /// </summary>
    public void CreateRoles()
    {
        int start = 0;
        if (!GetGameDataModule().PullNextDay)
        {
            start = 0;
            m_roleCount = GetGameDataModule().GetRoleCount()-1;
        }
        else
        {
            start = 0;
            m_roleCount = GetGameDataModule().GetRoleCount();
        }
        // The last played role is the initial selection. changeAllRoleSelect then forces that role
        // to unlocked and hides every other role.
        m_selectId =GetGameDataModule().LastPlayRoleId;
        RoleBorn(start);
        changeAllRoleSelect();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so old and new objects with the same names
    /// briefly exist together.
    /// </summary>
    public void CreateNextDayUnlockRole()
    {
        foreach (GameObject obj in roleList)
        {
            GameObject.Destroy(obj);
        }
        roleList.Clear();

        foreach (GameObject obj in cannonList)
        {
            GameObject.Destroy(obj);
        }
        cannonList.Clear();

        CreateRoles();
        MatchSelectedPosition();
    }

    /// <summary>
    /// With start 0, ids are i + 1 and each holder sits at cannonList index i. CreateRole relies on
    /// this by indexing cannonList with id - 1. With 5 roles, holders Cannon1 to Cannon5 are
    /// created, all at local x 0.
    /// </summary>
    void RoleBorn(int stari)
    {
        for (int i = stari; i < GetGameDataModule().GetRoleCount(); i++)
        {

            GameObject cannon = new GameObject("Cannon" + (i + 1));
            cannon.transform.parent = this.gameObject.transform;
            cannon.transform.localScale = Vector3.one;
            if (stari != 0)
            {
                cannon.transform.localPosition = new Vector3(0 * (i - 1), 0, 0);
            }
            else
            {
                cannon.transform.localPosition = new Vector3(0 * (i), 0, 0);
            }
            // The holder must be in the list before CreateRole, which parents the role to
            // cannonList[id - 1].
            cannonList.Add(cannon);

            GameObject cannonObj = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/GamePre/GameCannon/BoomStatic"));          
            cannonObj.transform.parent = cannon.transform;
            cannonObj.transform.localScale = Vector3.one;
            cannonObj.transform.localPosition = Vector3.zero;
            BoomStatic boomStaticTemp = cannonObj.GetComponent<BoomStatic>();
            boomStaticTemp.m_barrel.SetActive(false);//炮身影藏
            boomStaticTemp.m_angle = 0;
            CreateRole(i + 1);
        }
    }
    void changeAllRoleSelect()
    {

        foreach (GameObject tempRoleObj in roleList)
        {
            RoleScript tempRoleScript = tempRoleObj.GetComponent<RoleScript>();
            if (tempRoleScript.m_id == m_selectId)
            {
                tempRoleScript.ChangeRoleType(RoleLockType.Role_Unlocked);
                tempRoleScript.SelectedRole();
                tempRoleScript.gameObject.SetActive(true);
            }
            else
            {
                tempRoleScript.UnSelectedHandler();
                tempRoleScript.gameObject.SetActive(false);
            }
        }
    }
    void MatchPosition()
    {
        int selectId = GetGameDataModule().LastPlayRoleId;
        // An id of 0 leaves the selection that CreateRoles already made.
        if (selectId != 0)
        {
            m_selectId = selectId;
            MatchSelectedPosition();
        }
    }
    public void MatchNextUnlockedPosition()
    {
        int id = GetGameDataModule().FirstCanUnlockId();
        // An id of 0 leaves the current selection unchanged.
        if (id == 0)
            return;
        m_selectId=id;
        MatchSelectedPosition();
    }
    void MatchSelectedPosition()
    {
        int selectId = 0;
        if (GetGameDataModule().PullNextDay)
        {
            selectId = m_selectId - 1;
        }
        else
        {
            selectId = m_selectId - 1;
        }
        // Resets only the world x, undoing any swipe offset.
        this.transform.position = new Vector3(0, this.transform.position.y, this.transform.position.z); ;
        foreach (GameObject tempRoleObj in roleList)
        {
            RoleScript tempRoleScript = tempRoleObj.GetComponent<RoleScript>();
            // Only the matching role gets SelectedRole, which dispatches its event;
            // UnSelectedHandler is empty.
            if (tempRoleScript.m_id == m_selectId)
            {
                tempRoleScript.SelectedRole();
            }
            else
            {
                tempRoleScript.UnSelectedHandler();
            }
        }
    }
    public void CreateRole(int id)
    {
        Gift_Sheet1 gift = GetGameDataModule().GetGiftDataById(id);
        GameObject role = null;
        RoleLockType loa_roleLockType;
        // Same precedence as RoleScript.GetRoleLockType, but without its id 1 exception. The role
        // whose id equals roleReadyToUnlockID is given Role_ShowLock instead.
        if (GetGameDataModule().GetRoleUnlockIdList.Contains(gift.ID))
        {
            loa_roleLockType = RoleLockType.Role_Unlocked;
        }
        else if (gift.NeedStar <= LocalDatabase.StarCount)
        {
            loa_roleLockType = RoleLockType.Role_CanUnlock;
        }
        else
        {
            loa_roleLockType = RoleLockType.Role_Lock;
        }

        // Every role uses the same prefab and differs only by the data id set below.
        string loa_PrefbName = "GameRolePrefab9";
        role = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/GamePre/GameRole/" + loa_PrefbName));
        if (GetGameDataModule().PullNextDay)
        {
            role.transform.parent = cannonList[gift.ID - 1].transform;
        }
        else
        {
            role.transform.parent = cannonList[gift.ID - 1].transform;
        }
        role.transform.localPosition = new Vector3(0, 0, 0);

        role.GetComponentInChildren<TrailRenderer>().enabled = false;


        RoleScript tempScript = role.AddComponent<RoleScript>();
        tempScript.setDataId(gift.ID);
        if (gift.ID == GameDataModule.roleReadyToUnlockID)
        {
            tempScript.ChangeRoleType(RoleLockType.Role_ShowLock);
        }
        else
        {
            tempScript.ChangeRoleType(loa_roleLockType);
        }
        roleList.Add(role);
    }


    /// <summary>
    /// Positive input moves to the previous id and shifts the container by +m_distance; negative
    /// input moves to the next id and shifts it by -m_distance. Example: at id 3 and x 0, a
    /// positive swipe targets x 2 and selects id 2. The lower bound is id 2 without PullNextDay and
    /// id 1 with it; the upper bound is GetRoleCount.
    /// </summary>
    public void UpdateMove(float _moveX)
    {
        if (_moveX == 0 || isDraging)
            return;
        float _positionX = 0.0f;
        if (_moveX > 0)
        {
            if (m_selectId == 2 && !GetGameDataModule().PullNextDay)
            {
                return;
            }
            if (m_selectId == 1 && GetGameDataModule().PullNextDay)
            {
                return;
            }
            _positionX = this.transform.position.x + m_distance;
            m_selectId--;
        }
        if (_moveX < 0)
        {
            if (m_selectId == GetGameDataModule().GetRoleCount())
            {
                return;
            }
            _positionX = this.transform.position.x - m_distance;
            ++m_selectId;
        }
        Vector3 position = new Vector3(_positionX, this.transform.position.y, this.transform.position.z);
        // Set before the tween starts. Only CompleteHandler clears it, so swipes stay blocked
        // until the move finishes.
        isDraging = true;
        UmengUtils.m_builder.SendMessageByID(GAEventType.slide_role);
        // iTween calls "CompleteHandler" by name on this object when the 0.3 second move ends, so
        // renaming that method would leave swipes blocked.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", position, "time", 0.3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncomplete", "CompleteHandler"));
        foreach (GameObject tempRoleObj in roleList)
        {
            RoleScript tempRoleScript = tempRoleObj.GetComponent<RoleScript>();

            if (tempRoleScript.m_id == m_selectId)
            {
                tempRoleScript.gameObject.SetActive(true);
                tempRoleScript.SelectedRole();


                // The slide sound plays once per swipe, inside the branch for the newly selected
                // role.
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/sliderSelectRole", 1f);
            }
            else
            {
                tempRoleScript.gameObject.SetActive(false);
                tempRoleScript.UnSelectedHandler();
            }
        }
    }

    //滑动结束
    private void CompleteHandler()
    {
        isDraging = false;
    }

    private void Refresh_RoleSelectedID(object mValue)
    {
        // The payload must be a boxed int; any other type makes this cast throw.
        SelectAndUnlcokRole((int)mValue);
    }

	//指定选择的角色
    public void SelectAndUnlcokRole(int mID)
    {
        m_selectId = mID;
        MatchSelectedPosition();
        UpdateUnLock(mID);
    }
	
    /// <summary>
    /// Keeps only the holder named after the selected id and caches its BoomStatic in
    /// firstCannonFixed. The null check skips holders already destroyed, since destroyed Unity
    /// objects compare equal to null.
    /// </summary>
    public void Clear()
    {
        foreach (GameObject obj in roleList)
        {
            GameObject.Destroy(obj);
        }
        roleList.Clear();
        foreach (GameObject obj in cannonList)
        {
            if (obj == null)
                continue;
            if (obj.name != "Cannon" + m_selectId)
            {
                GameObject.Destroy(obj);
            }
            else
            {
                firstCannonFixed = obj.GetComponentInChildren<BoomStatic>();
            }
        }
    }
    public void UpdateUnLock(int id)
    {
        RoleScript tempScript = null;
        foreach (GameObject tempRoleObj in roleList)
        {
            if (tempRoleObj.GetComponent<RoleScript>().m_id == id)
            {
                tempRoleObj.SetActive(true);
                tempScript = tempRoleObj.GetComponent<RoleScript>();
                tempScript.ChangeRoleType(RoleLockType.Role_Unlocked);
            }
            else
            {
                tempRoleObj.SetActive(false);
            }
            // Runs for every role, including the selected one. A selected role whose id is also in
            // RoleLockIds is re-evaluated right after being marked unlocked.
            if (GetGameDataModule().RoleLockIds.Contains(tempRoleObj.GetComponent<RoleScript>().m_id))
            {
                tempRoleObj.GetComponent<RoleScript>().ChangeRoleState();
            }
        }
    }
    //开箱子刷新
    public void OpenGiftRefreshRoleState()
    {
        foreach (GameObject tempRoleObj in roleList)
        {
            RoleScript tempRoleScript = tempRoleObj.GetComponent<RoleScript>();

            // Re-derives every role's state, since opening a gift can change the star count or the
            // unlock list.
            tempRoleScript.ChangeRoleState();
        }
    }
    void OnDestroy()
    {
        // Pairs with the subscription in Awake, so the dispatcher no longer calls into a destroyed
        // component.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_RoleSelectedID, Refresh_RoleSelectedID);
    }
}
