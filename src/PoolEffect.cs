/*
 * Transform pool for effect prefabs under GamePrefab/GameEffect/. Start hands effect objects found
 * under EffectPrefabRoot to EffectController, and spawned effects can be despawned automatically
 * after a delay.
 */
using UnityEngine;
using System.Collections;

public class PoolEffect : GameObjectPool<Transform>
{
    void Start()
    {
        //将场景上所有预置效果添加到内存池
        Transform tr = GameObject.Find("EffectPrefabRoot").transform;
        // Walks the children last to first; only those with MapPoolGameObjectInfo are passed on,
        // under their objName.
        for (int i = tr.childCount - 1; i >= 0; i--)
        {
            MapPoolGameObjectInfo mInfo = tr.GetChild(i).GetComponent<MapPoolGameObjectInfo>();
            if (mInfo != null)
            {
                EffectController.Builder().AddEffect(mInfo.objName, mInfo.gameObject, false);
            }
        }
    }

    public Transform DoSpawn(string spawnName, Transform mParent = null)
    {
        // Spawns at local origin with no rotation; a null parent leaves the effect at the scene
        // root.
        Transform trans = Spwan(spawnName, mParent, Vector3.zero, Quaternion.identity, "GamePrefab/GameEffect/");
        return trans;
    }

    public Transform DoSpawnNew(string spawnName, Transform mParent = null,float mAutoDestroyTime = 0)
    {
        Transform trans = Spwan(spawnName, mParent, Vector3.zero, Quaternion.identity, "GamePrefab/GameEffect/");
        //自动销毁时间
        if (mAutoDestroyTime != 0)
        {
            // The coroutine runs on this pool component; a time of 0 leaves despawning to the
            // caller.
            StartCoroutine(YieldDestory(trans, mAutoDestroyTime));
        }
        return trans;
    }
    IEnumerator YieldDestory(Transform mObj, float mTime)
    {
        yield return new WaitForSeconds(mTime);
        DoDeSpawn(mObj);
    }

    public void DoDeSpawn(Transform trans)
    {
        // Despawned effects are deactivated rather than parked far away.
        Despwan(trans, true);
    }
}
