/*
 * Double-gold buff: it lasts 20 seconds plus the extra time passed in, and it turns the game
 * data's double-gold flag on when registered and off when cancelled.
 */
using UnityEngine;

public class BuffGold : BuffBase
{
    public BuffGold() : base()
    {
    }

    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.doubleGold;
        propType = PropObstacleType.doubleStar;

        propProbability = 0.002f;
        // An extra time of 5, for example, gives 25 seconds.
        max_BuffTime = 20 + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "jineng_shuangbeijiangli";
        buffIcon_bg = "jineng_shuangbeijiangli_2";
        // Runs after the fields are filled, so the refresh broadcast in RegisterBuff carries this
        // buff's type, times and icons.
        base.Initialization(mAdditionalTime);
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ModuleManager.GetGameDataModule().SetIsDoubleGold(true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ModuleManager.GetGameDataModule().SetIsDoubleGold(false);
    }
}
