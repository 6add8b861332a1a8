using System.Collections.Generic;
using Cannon;

/// <summary>
/// 地图元素工具
/// </summary>
public static class ElementTools
{
    /// <summary>
    /// 炮台模型 (SkinnedMeshRenderer 名称) 对应的基础类型
    /// </summary>
    public static Dictionary<string, CannonDataType> CannonBaseType = new Dictionary<string, CannonDataType>()
    {
        {"paotong001", CannonDataType.Fixed},
        {"paotong03", CannonDataType.Fixed},
        {"paotong02", CannonDataType.Rotate},
        {"paotong02-1", CannonDataType.Rotate},
    };
}
