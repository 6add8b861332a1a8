namespace ZhuShou
{
    /// <summary>
    /// 物品类型 (Item_Award.type, 数值同 AwardType; 角色碎片为 6)
    /// </summary>
    public enum ItemType
    {
        Gold = (int)AwardType.Star,
        Diamond = (int)AwardType.Diamonds,
        Role = (int)AwardType.Rolepiece,
    }
}
