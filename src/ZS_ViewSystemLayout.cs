/// <summary>
/// 界面层级 (基础深度在 ZS_ViewSystemController 中设置)
/// </summary>
public enum ZS_ViewSystemLayout
{
    VL_BOTTOM,
    VL_NORMAL,
    VL_FORWARD,
}
