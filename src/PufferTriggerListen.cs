/*
 * Raises On_PufferDeathByWall with its puffer's index on every collision; ObstaclePuffer adds it
 * in Awake.
 */
using UnityEngine;

/// <summary>
/// 障碍触发监听
/// </summary>
public class PufferTriggerListen : MonoBehaviour {
    public ObstaclePuffer ObstaclePuffer;

    void OnCollisionEnter(Collision collision)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PufferDeathByWall,this.ObstaclePuffer.pufferIndex);
    }
}
