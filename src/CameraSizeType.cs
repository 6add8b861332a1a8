/// <summary>
/// 相机视野变化方式
/// </summary>
public enum CameraSizeType
{
    START,
    OVER,
    ENLARGE,
    NARROW,
    ENLARGE_Player,
    NARROW_Player,
}
