namespace Cannon
{
    /// <summary>
    /// 炮台子类型, 与 CannonDataType 共用 GetSubType 的数值
    /// </summary>
    public enum CannonSubType
    {
        Universal_MOVE = 2,
        Universal_ROATION = 3,
    }
}
