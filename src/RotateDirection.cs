/// <summary>
/// 旋转方向
/// </summary>
public enum RotateDirection
{
    Left,
    Right,
}
