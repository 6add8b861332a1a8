/*
 * Grants fatigue points earned while the game was closed, then counts down to each later recovery
 * and broadcasts the remaining cooldown after every step. UpdateFatigue counts one unit per call.
 */
using System;
using UnityEngine;

public class FatigueController
{
    public string quitTime;
    public int _quitCount;
    public int fatigueCoolDown;
    private GameDataModule gameData;
    public FatigueController()
    {
        GameLauncher.instance.canGetTime = true;
        gameData = ModuleManager.GetGameDataModule();
        quitTime = ModulePrefs.GetString("QuitTime", string.Empty);
        DateTime quit = LocalTime.now;
        if (!string.IsNullOrEmpty(quitTime))
            quit = DateTimeTool.StringToDateTime(quitTime);
        var quitTicket = LocalTime.now - quit;
        _quitCount = (int)Convert.ToInt64(quitTicket.TotalSeconds);
        // Whole intervals become points and the remainder comes off the saved cooldown: with an
        // interval of 300 and 650 seconds away, 2 points are granted and 250 remain. An empty
        // saved time counts as zero seconds away.
        int temp = _quitCount / GameDefine.AutoRecoverPowerTime;
      
        fatigueCoolDown = ModulePrefs.GetInt("FatigueCoolDown", 300);
        fatigueCoolDown -= _quitCount % GameDefine.AutoRecoverPowerTime;
       
        // Limits the award to the points still missing below the maximum.
        if (temp > GameDefine.MaxFatiguePoint - gameData.FatiguePoint)
        {
            temp = GameDefine.MaxFatiguePoint - gameData.FatiguePoint;
        }


        gameData.SetFatiguePoint(temp);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RefreshFatigueCoolDown, this.fatigueCoolDown);
    }
    public void UpdateFatigue()
    {
        if (gameData.FatiguePoint < GameDefine.MaxFatiguePoint)
        {
            // The cooldown is saved after each decrement; once it reaches zero, the next call
            // refills it and grants the recovery amount.
            if (fatigueCoolDown > 0)
            {
                fatigueCoolDown--;
                ModulePrefs.SetInt("FatigueCoolDown", fatigueCoolDown);
            }
            else
            {
                fatigueCoolDown = GameDefine.AutoRecoverPowerTime;
                gameData.SetFatiguePoint(GameDefine.FatiguePoint_recovery);
            }
        }
        else
        {
            // At the cap the cooldown is held at a full interval and is written only when it
            // changes.
            if (fatigueCoolDown != GameDefine.AutoRecoverPowerTime)
            {
                fatigueCoolDown = GameDefine.AutoRecoverPowerTime;
                ModulePrefs.SetInt("FatigueCoolDown", fatigueCoolDown);
            }      
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RefreshFatigueCoolDown, fatigueCoolDown);
    }

}
