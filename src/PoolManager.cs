/*
 * Gives static access, through instance, to the pool components on one GameObject.
 */
using UnityEngine;

/// <summary>
/// 内存对象池管理器
/// </summary>
public class PoolManager : MonoBehaviour
{

    public static PoolManager instance;
    [HideInInspector]
    public PoolSkin poolSkin;
    public PoolEffect poolEffect;
    public PoolTraining poolTraining;
    public PoolMap poolMap;
    public PoolUI poolUI;

    void Awake()
    {
        // instance is the last PoolManager to wake; each GetComponent looks only on this
        // GameObject, and a missing pool stays null.
        instance = this;
        poolSkin = GetComponent<PoolSkin>();
        poolEffect = GetComponent<PoolEffect>();
        poolTraining = GetComponent<PoolTraining>();
        poolMap = GetComponent<PoolMap>();
        poolUI = GetComponent<PoolUI>();
    }
}
