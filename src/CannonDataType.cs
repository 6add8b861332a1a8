namespace Cannon
{
    /// <summary>
    /// 炮台基础类型 (ElementTools.CannonBaseType)
    /// </summary>
    public enum CannonDataType
    {
        Fixed,
        Rotate,
    }
}
