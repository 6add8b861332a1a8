/*
 * Hands out milestone chests as a score reaches the NeedScore values of the Chest table, loaded
 * once at construction, and picks a reward for a chest at random. Progress is kept in ModulePrefs,
 * read again on every ChestScore access.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using System.Linq;
using UnityEngine;

public class ChestDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE {
    private List<Chest_Chest> listChest;
    private int chestScore;

    public ChestDataModule()
    {
        listChest = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetChest_ChestModelInstance().GetAllElements().ToList();
    }

    public int ChestScore
    {
        get
        {
            chestScore = ModulePrefs.GetInt("Prefs_ChestScore", -1);
            return chestScore;
        }
    }

    public void SetChestScore(int mValue)
    {
        ModulePrefs.SetInt("Prefs_ChestScore", mValue);
    }

    public Chest_Chest CheckScore(int mValue)
    {
        for (int i = 0; i < listChest.Count; i++)
        {
            // First row in table order with NeedScore from the stored value up to mValue wins, and
            // storing NeedScore+1 closes it: rows 10 and 20, stored -1, mValue 25 return 10, then
            // 20.
            if (listChest[i].NeedScore >= ChestScore && mValue >= listChest[i].NeedScore)
            {
                SetChestScore(listChest[i].NeedScore + 1);
                return listChest[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 随机奖励
    /// </summary>
    public Chest_Reward RandomReward(Chest_Chest mChest)
    {
        string[] strList = mChest.Reward.Split(',');
        // Each comma-separated ID is equally likely.
        int index = int.Parse(strList[Random.Range(0, strList.Length)]);
        Chest_Reward reward = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetChest_RewardModelInstance().GetElementById(index);
        return reward;
    }

    public string GetName()
    {
        return DataNames.Chest;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        
    }
}
