/*
 * Serves rows of the level box table, turns a box's reward string into a list of item and count
 * pairs, and stores per-level flags for a lit path and an opened box in PlayerPrefs. The table is
 * read once, on the first BoxList access, and that cached list backs every lookup afterwards. Its
 * event hooks register and handle nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LocalModels;
using LocalModels.Bean;

    public class LevelBoxDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
    {
        public string GetName()
        {
            return DataNames.LevelBox;
        }

        public void OperateEvent(ZS_EVENTDATA eventObject)
        {

        }

        public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
        {

        }

        /// <summary>
        /// Resolves the module from the data system controller under DataNames.LevelBox on every
        /// access; nothing is cached here.
        /// </summary>
        public static LevelBoxDataModule GetInstance
        {
            get
            {
                return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LevelBoxDataModule>(DataNames.LevelBox);
            }
        }

        List<LevelBox_LevelBox> _BoxList;
        public List<LevelBox_LevelBox> BoxList
        {
            get
            {
                if(_BoxList ==null)
                {
                    _BoxList = ZS_Entity<LocalModelManager>.GetEntity().GetLevelBox_LevelBoxModelInstance().GetAllElements().ToList();
                }

                return _BoxList;
            }
        }

        public LevelBox_LevelBox FindBox(int boxID)
        {
            // List.Find returns null when no box matches, and GetLevelID and GetRewards then
            // dereference it and throw NullReferenceException.
            return BoxList.Find(c => c.BoxID == boxID);
        }

        public LevelBox_LevelBox FindBoxByLevelID(int levelID)
        {
            return BoxList.Find(c => c.LevelID == levelID);
        }

        public int GetLevelID(int boxID)
        {
            return FindBox(boxID).LevelID;
        }

        public string GetRewards(int boxID)
        {
            return FindBox(boxID).Rewards;
        }

        public List<BoxReward> GetRewardList(int boxID)
        {
            string various = GetRewards(boxID);
            return GetRewardList(various);
        }

        /// <summary>
        /// Groups are split on ';' and each group on '|' into item ID and count, so "101|5;102|2"
        /// gives (101, 5) and (102, 2); an empty group, a missing count or non-numeric text makes
        /// the parse throw.
        /// </summary>
        public List<BoxReward> GetRewardList(string rewardString)
        {
            List<BoxReward> list = new List<BoxReward>();

            string[] groups = rewardString.Split(';');
            for(int i=0; i<groups.Length; i++)
            {
                string[] item = groups[i].Split('|');
                BoxReward reward = new BoxReward
                {
                    itemID = int.Parse(item[0]),
                    num = int.Parse(item[1])
                };
                list.Add(reward);
            }

            return list; 
        }

        public const string KEY_PATHLIGHT = "Key_PathLight";
        public const string KEY_BOXOPENED = "Key_BoxOpened";
        public void SetPathLight(int levelID, bool light)
        {
            // Keys append the level ID to the prefix, e.g. "Key_PathLight12", and store 1 or 0;
            // keys never written read back as false.
            PlayerPrefs.SetInt(KEY_PATHLIGHT + levelID.ToString(), light ? 1 : 0);
        }

        public bool IsPathLight(int levelID)
        {
            return PlayerPrefs.GetInt(KEY_PATHLIGHT + levelID.ToString(), 0) == 1 ? true : false;
        }

        public void SetBoxOpened(int levelID, bool opened)
        {
            PlayerPrefs.SetInt(KEY_BOXOPENED + levelID.ToString(), opened ? 1 : 0);
        }

        public bool IsBoxOpened(int levelID)
        {
            return PlayerPrefs.GetInt(KEY_BOXOPENED + levelID.ToString(), 0) == 1 ? true : false;
        }

        public void GetBoxReward(int levelID)
        {
        }
    }
