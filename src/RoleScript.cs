/*
 * Holds one selectable role's id, its gift-table row and its lock state, and turns a selection
 * into a broadcast event. The lock state is derived from the game data module's unlock list and
 * the saved star count. setDataId must run first, so that the Animator and gift row exist when
 * SelectedRole sends them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LocalModels.Bean;

public class RoleScript : MonoBehaviour
{
    public RoleLockType m_roleLockType;

    public int m_id;

    Gift_Sheet1 gift;

    Animator m_aniamtor;
    GameObject m_ice;
    GameObject m_iceBombEffect;


    public GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    public void ChangeRoleState()
    {
        RoleLockType mLockType = GetRoleLockType();
        if (mLockType != RoleLockType.Null)
        {
            ChangeRoleType(mLockType);
        }
    }

    /// <summary>
    /// Precedence: an id in the unlock list is Role_Unlocked even with too few stars. Otherwise
    /// enough stars gives Role_CanUnlock, and fewer gives Role_Lock. Id 1 always returns Null, so
    /// ChangeRoleState leaves that role as it is.
    /// </summary>
    public RoleLockType GetRoleLockType()
    {
        RoleLockType mLockType = RoleLockType.Null;
        if (m_id == 1)
        {
            return mLockType;
        }
        Gift_Sheet1 gift = GetGameDataModule().GetGiftDataById(m_id);

        if (GetGameDataModule().GetRoleUnlockIdList.Contains(m_id))
        {
            mLockType = RoleLockType.Role_Unlocked;
        }
        else if (gift.NeedStar <= LocalDatabase.StarCount)
        {
            mLockType = RoleLockType.Role_CanUnlock;
        }
        else
        {
            mLockType = RoleLockType.Role_Lock;
        }
        return mLockType;
    }

    public void setDataId(int id)
    {
        m_aniamtor = this.gameObject.GetComponentInChildren<Animator>();
        m_id = id;
        gift = GetGameDataModule().GetGiftDataById(id);
    }
    void RolePlayAni(string _aniName)
    {
        if (null != m_aniamtor)
        {
            // Layer 0 at normalized time 0 restarts the clip from its beginning, even if it is
            // already playing.
            m_aniamtor.Play(_aniName, 0, 0);
        }
    }

    public void ChangeRoleType(RoleLockType locktype)
    {
        m_roleLockType = locktype;
        // Only the unlocked state causes visible changes; every other state is just stored for
        // SelectedRole.
        if (locktype == RoleLockType.Role_Unlocked)
        {
            RolePlayAni("idle");
            if (m_ice != null)
                GameObject.Destroy(m_ice);
        }
    }

    /// <summary>
    /// Each stored state maps to an event carrying the gift row. CanUnlock sends SelectRole and
    /// Lock sends SelectLockedRole. Unlocked, TommorrowUnlock and ShowLock send UnselectedRole, and
    /// the first two also replay idle. Null dispatches nothing.
    /// </summary>
    public void SelectedRole()
    {
        if (m_roleLockType == RoleLockType.Role_CanUnlock)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventTypeEnum.SelectRole, gift));
        }
        else if (m_roleLockType == RoleLockType.Role_Unlocked)
        {
            RolePlayAni("idle");
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventTypeEnum.UnselectedRole, gift));
        }
        else if (m_roleLockType == RoleLockType.Role_TommorrowUnlock)
        {
            RolePlayAni("idle");
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventTypeEnum.UnselectedRole, gift));
        }
        else if (m_roleLockType == RoleLockType.Role_ShowLock)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventTypeEnum.UnselectedRole, gift));
        }
        else if (m_roleLockType == RoleLockType.Role_Lock)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventTypeEnum.SelectLockedRole, gift));
        }
    }
    public void UnSelectedHandler()
    {

    }
}
