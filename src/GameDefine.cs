/*
 * Fixed numbers for fatigue, ad timing, the main menu's scroll limits and the level at which each
 * prop unlocks. It also has two writable static fields that hold the current scroll limits and
 * start at the first page's value of 0.
 */
using System.Collections.Generic;

/// <summary>
/// 游戏常量
/// </summary>
public static class GameDefine
{
    #region 疲劳度
    public const int MaxFatiguePoint = 10;
    /// <summary>
    /// At 300 seconds per point, refilling from 0 to MaxFatiguePoint (10) takes 3000 seconds, or 50
    /// minutes.
    /// </summary>
    public const int AutoRecoverPowerTime = 300;        // 恢复一点疲劳度的秒数 (FatigueCoolDown 默认 300)
    public const int FatiguePoint_recovery = 1;
    public const int FatiguePoint_VideoReward = 5;
    #endregion

    #region 广告 (游戏次数 % 10)
    public const int ShowAD_BoardCount = 3;
    public const int ShowAD_1_1 = 3;
    public const int ShowAD_1_2 = 6;
    public const int ShowAD_1_3 = 9;
    public const int ShowAD_2_1 = 2;
    public const int ShowAD_2_2 = 5;
    public const int ShowAD_2_3 = 8;
    #endregion

    public const float Ladder_StartEffect_Time = 1.5f;

    #region 主界面滑动范围 (每页 720, 左边 Role, Store; 右边 Theme, Options)
    public const float UI_mainScrollPositionX_Max_1 = 0f;
    /// <summary>
    /// Pages are 720 apart, so the _3 limits are two pages, 1440, out from the centre page.
    /// </summary>
    public const float UI_mainScrollPositionX_Max_2 = 720f;
    public const float UI_mainScrollPositionX_Max_3 = 1440f;
    public const float UI_mainScrollPositionX_Min_1 = 0f;
    public const float UI_mainScrollPositionX_Min_2 = -720f;
    public const float UI_mainScrollPositionX_Min_3 = -1440f;

    /// <summary>
    /// Not readonly, so other code can change these; they start at the first page's limits.
    /// </summary>
    public static float UI_mainScrollPositionX_Max = UI_mainScrollPositionX_Max_1;
    public static float UI_mainScrollPositionX_Min = UI_mainScrollPositionX_Min_1;
    #endregion

    /// <summary>
    /// 道具解锁关卡 (关卡Id - 1)
    /// </summary>
    public static Dictionary<PropsDataModule.PropType, int> KVP_Props = new Dictionary<PropsDataModule.PropType, int>()
    {
        { PropsDataModule.PropType.NewCannon, 1 },
        { PropsDataModule.PropType.BuffLine, 2 },
        { PropsDataModule.PropType.SlowTime, 3 },
        { PropsDataModule.PropType.JumpCannon1, 4 },
        { PropsDataModule.PropType.JumpCannon3, 5 },
        { PropsDataModule.PropType.Shield, 6 },
    };
}
