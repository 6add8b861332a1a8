/// <summary>
/// 触发器筛选方式
/// </summary>
public enum RSTriggerMode
{
    None,
    OnlyTag,
    OnlyName,
    TagAndName,
}
