/// <summary>
/// 滑动方向 (e_OP_Drag_* 事件的参数)
/// </summary>
public enum DragDirection
{
    None,
    Left,
    Right,
    Up,
    Down,
}
