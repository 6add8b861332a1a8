/*
 * Drives the row of path lights leading to a level on the level screen, one of which can be a
 * reward box. Init reads each light's ID from its GameObject name, looks up the level's box data,
 * and shows every light as dark; ID 2 is shown as a locked, clickable box when box data exists.
 * OnRefesh shows everything lit at once if the level's path is already marked lit. Otherwise it
 * starts OnRefeshPath, which marks the path lit, lights each item in ID order with delays, opens
 * the box reward view, and fires the save event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LocalModels.Bean;

public class Level_PathItem : MonoBehaviour
{
    //宝箱状态
    public enum BoxState
    {
        Opened = 1,
        Locked,
        Normal,
    }
    public Dictionary<BoxState, string> BoxStateDic = new Dictionary<BoxState, string>()
    {
        {BoxState.Normal,"guanka_baoxiang001" },
        {BoxState.Locked,"guanka_baoxiang002" },
        {BoxState.Opened,"guanka_baoxiang003" },
    };
    //路灯状态
    public enum PathState
    {
        Light = 1,
        Dark = 2,
    }
    public Dictionary<PathState, string> PathStateDic = new Dictionary<PathState, string>()
    {
        {PathState.Light,"ludeng_liang" },
        {PathState.Dark,"ludeng_an" },
    };

    [System.Serializable]
    //路灯按钮
    public class PathItem
    {
        public int ID;
        public UISprite Sprite_Icon;
        public UIButton Button_Box;
        public BoxCollider BCollider;
    }


    /// <summary>
    /// Static, so shared by every path row; when false, OnRefeshPath skips its closing sound.
    /// </summary>
    public static bool IsShowNext = true;

    public int ChapterID;                       //章节ID
    public int LevelID;                         //关卡ID
    public List<PathItem> ItemList = new List<PathItem>();//路灯集合   

    public LevelBox_LevelBox LevelBoxData;//情报数据
    
    //初始化
    public void Init(List<GameObject> spriteList, int chapterId, int levelId)
    {
        ItemList.Clear();
        ChapterID = chapterId;
        LevelID = levelId;
        int length = spriteList.Count;
        for (int i = 0; i < length; i++)
        {
            // The ID is the fifth underscore-separated part of the object's name, so a name with
            // fewer parts throws IndexOutOfRangeException and a non-numeric part throws
            // FormatException.
            PathItem item = new PathItem()
            {
                ID = int.Parse(spriteList[i].name.Split('_')[4]),
                Sprite_Icon = spriteList[i].GetComponent<UISprite>(),
                Button_Box = spriteList[i].GetComponent<UIButton>(),
                BCollider = spriteList[i].GetComponent<BoxCollider>(),
            };
            if (ItemList.Contains(item) == false)
            {
                ItemList.Add(item);
            }
        }

        // Null when the level has no box; every box branch checks this, so without box data ID 2
        // is treated as a plain light.
        LevelBoxData = LevelBoxDataModule.GetInstance.FindBoxByLevelID(LevelID);
        int count = ItemList.Count;
        for (int i = 0; i < count; i++)
        {
            // Items are looked up by ID i + 1, so IDs must run from 1 to Count without gaps; a
            // missing ID gives a null pathItem.
            PathItem pathItem = ItemList.Find(c => c.ID == (i + 1));
            //是情报
            if (LevelBoxData != null && pathItem.ID == 2)
            {
                pathItem.BCollider.enabled = true;
                ViewTools.SetBtnFun(pathItem.Button_Box.gameObject, OnClickBox, pathItem.Button_Box.gameObject);
                pathItem.Sprite_Icon.spriteName = BoxStateDic[BoxState.Locked];
                pathItem.Sprite_Icon.width = 50;
                pathItem.Sprite_Icon.height = 56;
                LockButtonStyle(pathItem.Button_Box, BoxStateDic[BoxState.Locked]);
            }
            else
            {
                pathItem.Sprite_Icon.spriteName = PathStateDic[PathState.Dark];
                pathItem.Sprite_Icon.width = 25;
                pathItem.Sprite_Icon.height = 25;
                LockButtonStyle(pathItem.Button_Box, PathStateDic[PathState.Dark]);
            }           
            
        }
    }

    public void OnRefesh()
    {
        // With level points turned off, nothing is refreshed and the lights keep the look Init
        // gave them.
        if (!GameLauncher.instance.isOpenLevelPoint)
            return;

        // Takes the instant branch when the module reports this level's path as lit; OnRefeshPath
        // sets that flag through SetPathLight.
        if (LevelBoxDataModule.GetInstance.IsPathLight(LevelID))
        {
            int count = ItemList.Count;
            for (int i = 0; i < count; i++)
            {
                PathItem pathItem = ItemList.Find(c => c.ID == (i + 1));
                //是情报
                if (LevelBoxData != null && pathItem.ID == 2)
                {
                    pathItem.Sprite_Icon.spriteName = BoxStateDic[BoxState.Opened];
                    pathItem.Sprite_Icon.width = 58;
                    pathItem.Sprite_Icon.height = 65;
                    LockButtonStyle(pathItem.Button_Box, BoxStateDic[BoxState.Opened]);
                }
                else
                {
                    pathItem.Sprite_Icon.spriteName = PathStateDic[PathState.Light];
                    pathItem.Sprite_Icon.width = 25;
                    pathItem.Sprite_Icon.height = 25;
                    LockButtonStyle(pathItem.Button_Box, PathStateDic[PathState.Light]);
                }
            }
        }
        else
        {
            ZS_CorController.CoroutineInit(ZS_CoroutineType.LevelPath, OnRefeshPath());
        }
    }

    IEnumerator OnRefeshPath()
    {        
        ColliderViewModule.Show();

        yield return new WaitForEndOfFrame();
        // The lit flag is saved before any light animates, so a sequence cut off midway still
        // counts as done, and the next OnRefesh shows every light lit.
        LevelBoxDataModule.GetInstance.SetPathLight(LevelID, true);
        yield return new WaitForSeconds(0.8f);
        int length = ItemList.Count;
        for (int i = 0; i < length; i++)
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Level_Point_Light", 1);
            PathItem item = ItemList.Find(c => c.ID == (i + 1));
            //是情报
            if (LevelBoxData != null && item.ID == 2)
            {
                // The box shows Normal for 0.15 s before settling on Opened at the larger 58x65
                // size.
                item.Sprite_Icon.spriteName = BoxStateDic[BoxState.Normal];
                LockButtonStyle(item.Button_Box, BoxStateDic[BoxState.Normal]);
                yield return new WaitForSeconds(0.15f);
                item.Sprite_Icon.spriteName = BoxStateDic[BoxState.Opened];
                item.Sprite_Icon.width = 58;
                item.Sprite_Icon.height = 65;
                LockButtonStyle(item.Button_Box, BoxStateDic[BoxState.Opened]);
                yield return new WaitForSeconds(0.2f);
                if (LevelBoxData != null)
                {
                    List<BoxReward> rewards = LevelBoxDataModule.GetInstance.GetRewardList(LevelBoxData.Rewards);
                    ViewTools.OpenLevelBoxView(rewards, "baoxiang_4", false);
                }
                yield return new WaitForSeconds(0.2f);
                // Polls once per frame until the reward view is closed, so the remaining lights
                // wait for the player to dismiss it.
                while (true)
                {
                    if (!(ZS_Entity<ZS_ViewSystemController>.GetEntity().IsOpened(ViewNames.OPENBOX_VIEW)))
                    {
                        break;
                    }
                    yield return null;
                }
                yield return new WaitForSeconds(0.3f);

            }
            else
            {
                item.Sprite_Icon.spriteName = PathStateDic[PathState.Light];
                LockButtonStyle(item.Button_Box, PathStateDic[PathState.Light]);
                yield return new WaitForSeconds(0.3f);
            }

        }

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SaveLevelData, LevelID);

        if (IsShowNext)
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Level_PointEnd_Light", 1);
        }
        ColliderViewModule.Hide();
    }

    //准备开始游戏
    private void OnVirualClickNextLevel()
    {
        // With the customs pass feature on, the view is shown for the next level's index (current
        // + 1), and the next level starts only if it returns true. Otherwise the level UI closes
        // and the next level starts at once.
        if (GameLauncher.instance.isOpenCustomspass)
        {
            CustomspassViewModule.Show(delegate (bool result)
            {
                if (result)
                {
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LvlUI);
                    ModuleManager.GetLevelDataModule().StartNextLvl(true);
                }
            }, ModuleManager.GetLevelDataModule().GetCurrentLevelIndex() + 1);
            
        }
        else
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LvlUI);
            ModuleManager.GetLevelDataModule().StartNextLvl(true);
        }          
    }

    //锁定按钮
    void LockButtonStyle(UIButton button, string spriteName)
    {
        // Setting all four state sprites to one name keeps the UIButton from swapping the icon on
        // hover, press or disable; a null button is skipped.
        if (button != null)
        {
            button.normalSprite = spriteName;
            button.pressedSprite = spriteName;
            button.hoverSprite = spriteName;
            button.disabledSprite = spriteName;
        }
    }

    //宝箱被点击
    public void OnClickBox(object obj)
    {
        LevelBox_LevelBox levelBoxData = LevelBoxData;
        if (levelBoxData == null)
            return;

        // The clicked GameObject and the reward data reach LevelBoxViewModule through static
        // fields, so they must be set before Show.
        LevelBoxViewModule.Target = obj as GameObject;
        LevelBoxViewModule.Rewards = levelBoxData.Rewards;
        LevelBoxViewModule.Show();
    }
}
