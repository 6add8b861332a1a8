/*
 * Drives one level button on the level-select page. DoInit binds it to a level and registers it
 * once for save, selection and chapter events. It then runs those handlers at once to sync state,
 * and locks the button when the level's progress state is 0. OnTriggerEvent routes later events to
 * the same handlers, which place the next-level marker and show the matching state object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ttbLevelSelectButton : MonoBehaviour, IEventObject
{

    public UIButton button;
    public UILabel levelNumberLabel;
    public GameObject activeFlag;
    public GameObject lockFlag;
    public GameObject[] queIcons;
    /// <summary>
    /// Pairs a level progress state with the object shown for it, filled in the inspector.
    /// </summary>
    [System.Serializable]
    public class StateObj
    {
        public LevelDataElement.Level_State _levelState;
        public GameObject Object;
    }
    public List<StateObj> stateList;

    private int m_ID;
    public static bool isSelect = false;
    /// <summary>
    /// Guards registration so a button rebound to another level by a later DoInit is registered
    /// only once.
    /// </summary>
    public bool isEvent = false;

    public void DoInit(LevelDataElement cd)
    {
        int Lvlestate = cd.GetLVL_Process();
        m_ID = cd.data.ID;

        if (!isEvent)
        {
            EventRegistrar.Builder.RegistrarObject(EventNameList.On_SaveLevelData, this);
            EventRegistrar.Builder.RegistrarObject(EventNameList.Refresh_RoleSelectedID, this);
            EventRegistrar.Builder.RegistrarObject(EventNameList.On_ChangeChapter, this);
            isEvent = true;
        }

        // Handlers are called directly so the button reflects current data without waiting for an
        // event.
        On_SaveLevelData(null);
        Refresh_RoleSelectedID(null);
        On_ChangeChapter(null);

        for (int i = 0; i < queIcons.Length; i++)
        {
            // Star slots up to the level's maximum star count are shown; the rest are hidden.
            queIcons[i].SetActive(i < cd.GetMaxStarIcon());
        }

        int state = cd.GetLVL_Process();
        // Progress state 0 locks the button: click handling, label and BoxCollider are disabled
        // and the lock marker is shown.
        bool lockButton = state == 0;
        button.enabled = !lockButton;
        levelNumberLabel.text = cd.data.name.ToString();

        levelNumberLabel.gameObject.SetActive(!lockButton);

        lockFlag.SetActive(lockButton);


        GetComponent<BoxCollider>().enabled = !lockButton;
    }

    private void InitButtonState(int state)
    {
        // Each entry whose state, cast to int, equals state is activated and all others are
        // deactivated; with no match every entry is hidden.
        foreach (var StateObj in stateList)
        {
            if ((int)StateObj._levelState == state)
            {
                StateObj.Object.SetActive(true);
            }
            else
            {
                StateObj.Object.SetActive(false);
            }
        }
    }



    /// <summary>
    /// 事件触发
    /// </summary>
    /// <param name="mValue"></param>
    public void OnTriggerEvent(object mValue)
    {
        // A value that is not ZS_EVENTDATA becomes null and throws on the next line.
        ZS_EVENTDATA _eventData = mValue as ZS_EVENTDATA;
        switch (_eventData.m_eventId)
        {
            case (int)EventNameList.On_SaveLevelData:
                On_SaveLevelData(_eventData.m_eventObject);
                break;

            case (int)EventNameList.Refresh_RoleSelectedID:
                Refresh_RoleSelectedID(_eventData.m_eventObject);
                break;

            case (int)EventNameList.On_ChangeChapter:
                On_ChangeChapter(_eventData.m_eventObject);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 选关
    /// </summary>
    /// <param name="mValue"></param>
    private void On_SaveLevelData(object mValue)
    {
        int next_levelID = ModuleManager.GetLevelDataModule().GetNextLevelID();
        // Only the button whose ID matches the next level to play shows the marker.
        var toggle = (m_ID == next_levelID);

        activeFlag.SetActive(toggle);
        if (toggle)
        {
            var isFirstClick = ModuleManager.GetLevelDataModule().IsFirstClickLevel();
        }


        // Level data is read from chapter 1 by this button's ID.
        LevelDataElement leveldata = ModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(m_ID);
        InitButtonState(leveldata.GetLVL_Process());
    }

    /// <summary>
    /// 选关回来又再选关数据同步
    /// 主要是为了调整头像的位置
    /// </summary>
    /// <param name="mValue"></param>
    private void Refresh_RoleSelectedID(object mValue)
    {
        int next_levelID = ModuleManager.GetLevelDataModule().GetNextLevelID();
        var toggle = (m_ID == next_levelID);
        activeFlag.SetActive(toggle);
    }

    private void On_ChangeChapter(object mValue)
    {
    }
}
