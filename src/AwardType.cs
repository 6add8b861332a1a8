/// <summary>
/// 奖励类型 (表中的数值: Turntable_table.type 1金币 2钻石 3碎片, Item_Award.type, Chest_Reward.rewardType, Reward_Award.ID)
/// </summary>
public enum AwardType
{
    Star = 1,
    Diamonds = 2,
    Diamond = Diamonds,
    Skin = 3,
    Role = 4,
    Model = 5,
    Rolepiece = 6,
    Christmasmoney = 7,
    DoubleIntegral = 8,
    RemoveAD = 9,
    Fatigue = 10,
    Prop = 11,
    Tailing = 12,
    Shield = 13,
}
