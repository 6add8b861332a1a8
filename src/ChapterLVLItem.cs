/*
 * Drives one level button on the chapter map. DoInit records the level ID, registers once for
 * three events, and calls each handler straight away so the button shows current data before any
 * event arrives. The save-data handler shows the state object matching the level's progress and
 * marks the next level. The role handler puts the current role's icon on the next level. The
 * chapter-change handler centers the view on the next level, once across all items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChapterLVLItem : MonoBehaviour, IEventObject {

    /// <summary>
    /// Pairs a level state with the object shown while the level's progress equals that state.
    /// </summary>
    [Serializable]
    public class StateObj {
        public LevelDataElement.Level_State _levelState;
        public GameObject Object;
    }

    public UILabel lvlNum;
    public UIButton btn;
    
    public GameObject icon;
    public GameObject[] queIcons;
    public List<StateObj> stateList;
    public GameObject CurrentLevel;
    public GameObject mark_First, mark_Yellow, mark_Normal;
    
    /// <summary>
    /// Keeps DoInit from registering this item for the same events twice when it runs again.
    /// </summary>
    public bool isEvent = false;
    public int m_ID;

    /// <summary>
    /// Shared by every item: once one item has centered itself, later chapter changes skip the
    /// check while the flag stays set.
    /// </summary>
    public static bool isSelect = false;

    public UISprite pic_roleIcon;

    UICenterOnClick centerOnClick;

    public void DoInit(LevelDataElement cd) {

        int state = cd.GetLVL_Process();

        centerOnClick = this.GetComponent<UICenterOnClick>();

        m_ID = cd.data.ID;

        if(isEvent == false) {
            EventRegistrar.Builder.RegistrarObject(EventNameList.On_SaveLevelData, this);
            EventRegistrar.Builder.RegistrarObject(EventNameList.Refresh_RoleSelectedID, this);
            EventRegistrar.Builder.RegistrarObject(EventNameList.On_ChangeChapter, this);
            isEvent = true;
        }
        
        // Each handler runs once with null so the button matches current data at once; none of
        // them reads its argument.
        On_SaveLevelData(null);

        Refresh_RoleSelectedID(null);

        On_ChangeChapter(null);

        for (int i = 0; i < queIcons.Length; i++) {
            queIcons[i].SetActive(i < cd.GetMaxStarIcon());
        }
               
        // A progress of 0 turns off the collider, so the level cannot be clicked.
        btn.GetComponent<BoxCollider>().enabled = !(state == 0);

        lvlNum.text = cd.data.name.ToString();        
    }

    private void InitButtonState(int state) {

        foreach(StateObj val in stateList) {
            // Only entries whose state equals the progress are shown, e.g. progress 2 shows the
            // entries tagged with state value 2 and hides all the rest.
            if((int)val._levelState == state) {
                val.Object.SetActive(true);
            }
            else {
                val.Object.SetActive(false);
            }
        }
    }
    
    public void OnTriggerEvent(object mValue) {
        ZS_EVENTDATA zs_event = mValue as ZS_EVENTDATA;
        switch(zs_event.m_eventId) {
            case (int)EventNameList.On_SaveLevelData:
                this.On_SaveLevelData(zs_event.m_eventObject);
                break;
            case (int)EventNameList.Refresh_RoleSelectedID:
                this.Refresh_RoleSelectedID(zs_event.m_eventObject);
                break;
            case (int)EventNameList.On_ChangeChapter:
                this.On_ChangeChapter(zs_event.m_eventObject);
                break;
        }
    }
    
    private void On_SaveLevelData(object mValue) {
        ViewTools.setGameObjectActive(mark_Yellow, true);        
        int thenextLevel = ModuleManager.GetLevelDataModule().GetNextLevelID();//获得下一关的ID
        bool isNextLevel = (this.m_ID == thenextLevel);//判定这个关ID是否等于下一关的ID
        //判断当前状态 显示
        CurrentLevel.SetActive(isNextLevel);
        if(isNextLevel) {
            bool isFirstClickLevel = ModuleManager.GetLevelDataModule().IsFirstClickLevel();
            mark_First.SetActive(true); mark_Normal.SetActive(false);
        }
        // Progress is looked up again by level ID in chapter 1's data, not taken from the element
        // given to DoInit.
        LevelDataElement temp = ModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(m_ID);

        //显示图片状态
        this.InitButtonState(temp.GetLVL_Process());
    }
    
    private void Refresh_RoleSelectedID(object mValue) {
        int thenextLevel = ModuleManager.GetLevelDataModule().GetNextLevelID();
        bool isNextLevel = (this.m_ID == thenextLevel);
        //判断当前状态 刷新头像显示
        CurrentLevel.SetActive(isNextLevel);
        if(isNextLevel) {
            pic_roleIcon.spriteName = ModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;
        }
    }

    /// <summary>
    /// 章节关卡滚动后，释放点击事件
    /// </summary>
    /// <param name="mValue"></param>
    private void On_ChangeChapter(object mValue) {
        if(!isSelect) {
            // At the end of the frame, compares this ID with the forced next-level ID and centers
            // this item if they match.
            KEngine.KAsync.Start().WaitForEndOfFrame().Then(() => {
            //判定这个关ID是否等于下一关的ID
            if(this.m_ID == ModuleManager.GetLevelDataModule().GetNextLevelIDForce()) {
                    //开关自动选择
                    centerOnClick.SelectMe();
                    isSelect = true;
                }
            });
        }
    }

}
