/*
 * Builds role data from local model tables once, in its constructor, and serves it by id. Every
 * Role_Role row becomes a RoleDataElement in dicRole and adds its death audio to listAudioDie.
 * Item_Award rows of type 6 are indexed by roleID to provide fragment icons. The selected role id
 * lives in ModulePrefs, is read again on every access, and can only be set to a role whose
 * attr_Star is above zero.
 */
using LocalModels.Bean;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

public class RoleDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    /// <summary>
    /// 玩家选择的角色ID
    /// </summary>
    private int roleSelectedID = 0;
    /// <summary>
    /// 角色信息
    /// </summary>
    public Dictionary<int, RoleDataElement> dicRole = new Dictionary<int, RoleDataElement>();
    /// <summary>
    /// 人物声音
    /// </summary>
    public List<string> listAudioDie = new List<string>();
    /// <summary>
    /// 物品信息
    /// </summary>
    public Dictionary<int, Item_Award> dicItemAward = new Dictionary<int, Item_Award>();

	public RoleDataModule()
    {
        List<Role_Role> _List = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetRole_RoleModelInstance().GetAllElements().ToList();

        for(int i=0;i<_List.Count;i++)
        {
            listAudioDie.Add(_List[i].audio_Die);

            // A later row with the same ID replaces the earlier element, while both rows' audio
            // entries stay in listAudioDie.
            dicRole[_List[i].ID] = new RoleDataElement(_List[i]);
        }

        List<Item_Award> _ListItem = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetItem_AwardModelInstance().GetAllElements().ToList();

        for (int i = 0; i < _ListItem.Count; i++)
        {
            // Only type 6 awards are kept, and the last one for each roleID wins.
            if (_ListItem[i].type == 6)
            {
                dicItemAward[_ListItem[i].roleID] = _ListItem[i];
            }
        }
    }

    /// <summary>
    /// 获取普通技能信息
    /// </summary>
    /// <returns></returns>
    public NormalSkillElement GetCurrRoleSkillNoraml(int mID)
    {
        // Throws NullReferenceException when the selected id has no role, and KeyNotFoundException
        // when mID is not in dicNoraml.
        return GetCurrRole().dicNoraml[mID];
    }

    /// <summary>
    /// 获取玩家使用的角色ID
    /// </summary>
    /// <returns></returns>
    public int RoleSelectedID
    {
        get
        {
            // Defaults to 1 when nothing is saved; the field only holds a copy of the last value
            // read.
            roleSelectedID = ModulePrefs.GetInt("Prefs_roleSelectedID", 1);
            return roleSelectedID;
        }
    }

    /// <summary>
    /// 设置选择的英雄ID
    /// </summary>
    /// <param name="mRoleID"></param>
    public bool SetRoleSelectedID(int mRoleID)
    {
        // Rejects unknown ids and roles with attr_Star of 0 or less. On success it also updates
        // LastPlayRoleId and raises Refresh_RoleSelectedID.
        if (dicRole.ContainsKey(mRoleID)&&dicRole[mRoleID].attr_Star>0)
        {
            ModulePrefs.SetInt("Prefs_roleSelectedID", mRoleID);
            ModuleManager.GetGameDataModule().LastPlayRoleId = mRoleID;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleSelectedID, mRoleID);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取指定ID英雄
    /// </summary>
    /// <param name="mID"></param>
    /// <returns></returns>
    public RoleDataElement GetRoleAsID(int mID)
    {
        if (dicRole.ContainsKey(mID))
        {
            return dicRole[mID];
        }
        return null;
    }

    /// <summary>
    /// 获取选中的英雄ICON
    /// </summary>
    /// <param name="mID"></param>
    /// <returns></returns>
    public string GetCurrRoleIcon(int mID)
    {
        if (dicRole.ContainsKey(mID))
        {
            return dicRole[mID].roleData.icon;
        }

        return string.Empty;
    }

    /// <summary>
    /// 获取当前选中Role
    /// </summary>
    /// <returns></returns>
    public RoleDataElement GetCurrRole()
    {
        // Returns null when the stored id has no matching role.
        if(dicRole.ContainsKey(RoleSelectedID))
        {
            return dicRole[RoleSelectedID];
        }

        return null;
    }

    /// <summary>
    /// 获取碎片ICON
    /// </summary>
    /// <param name="mRoleID"></param>
    /// <returns></returns>
    public string GetPieceIconAsRoleID(int mRoleID)
    {
        if(dicItemAward.ContainsKey(mRoleID))
        {
            return dicItemAward[mRoleID].icon;
        }
        return string.Empty;
    }

    public string GetName()
    {
        return DataNames.Role;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {

    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {

    }

    /// <summary>
    /// 碎片的操作
    /// </summary>
    /// <returns></returns>
    public bool ConsumptionPiece(int mType,int mNum)
    {
        if(dicRole.ContainsKey(mType))
        {
            int PieceNum = dicRole[mType].PieceNum;
            // mNum can be negative to spend fragments. The call fails when the total would drop
            // below zero: holding 5 and passing -7 returns false and changes nothing.
            if(PieceNum+mNum>=0)
            {
                dicRole[mType].AddPiece(mNum);
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 是否含有解锁的角色
    /// </summary>
    public bool HaveCanUnlock()
    {
        foreach (var item in dicRole)
        {
            // Returns true for the first role that can unlock or level up while it is still below
            // starMax.
            if (item.Value.canUnlock || item.Value.canLevelUp)
            {
                if (item.Value.attr_Star < item.Value.roleData.starMax)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
