/*
 * Double-score buff lasting 10 seconds plus the extra time; it sets the game data's double-score
 * flag on registration and clears it on cancellation.
 */
using UnityEngine;

public class BuffScore : BuffBase
{
    public BuffScore()
        : base()
    {
    }

    public override void Initialization(float mAdditionalTime)
    {
        // Registration and its refresh broadcast happen before this buff's type, duration and
        // icons are assigned below.
        base.Initialization(mAdditionalTime);
        buffType = BuffType.doubleScore;
        propType = PropObstacleType.doubleScore;

        propProbability = 0.002f;
        max_BuffTime = 10 + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "jineng_shuangbeijifen";
        buffIcon_bg = "jineng_shuangbeijifen_2";
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ModuleManager.GetGameDataModule().SetIsDoubleScore(true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ModuleManager.GetGameDataModule().SetIsDoubleScore(false);
    }
}
