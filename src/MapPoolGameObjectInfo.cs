using UnityEngine;

/// <summary>
/// 来自内存池的对象的基本属性
/// </summary>
public class MapPoolGameObjectInfo : MonoBehaviour
{
    public string objName; //对象名称
    public string objPath; //对象存储路径
}
