/// <summary>
/// Safe-cannon buff: it sets the game data's safe-cannon flag on registration, clears it on
/// cancellation, and reports item use with ID "1".
/// </summary>
public class BuffSafeCannon : BuffBase
{
    public BuffSafeCannon()
        : base()
    {
    }

    public override void Initialization(float mAdditionalTime)
    {
        // RegisterBuff and its refresh broadcast run here, before this buff's type, times and
        // icons are assigned below.
        base.Initialization(mAdditionalTime);
        buffType = BuffType.NewCannon;
        // One hundred million seconds plus the extra time, which is roughly three years of
        // countdown.
        max_BuffTime = 100000000 + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "jineng_shuangbeijiangli";
        buffIcon_bg = "jineng_shuangbeijiangli_2";
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "1");
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ModuleManager.GetGameDataModule().SetIsSafeCannon(true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ModuleManager.GetGameDataModule().SetIsSafeCannon(false);
    }
}
