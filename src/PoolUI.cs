/*
 * Loads UI prefabs from GamePrefab/UIViewPool/ under a parent chosen by the caller, and returns
 * them with the flag set to true. DoSpawnNew can also schedule the object's return after a delay,
 * using a coroutine that runs on this pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UI界面的池子
/// </summary>
public class PoolUI : GameObjectPool<Transform> {

	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="spawnName">Spawn name.</param>
	public Transform DoSpawn(string spawnName,Transform mParent){
		Transform trans = Spwan(spawnName,mParent,Vector3.zero,Quaternion.identity,"GamePrefab/UIViewPool/");
		return trans;
	}
	/// <summary>
	/// 生成
	/// </summary>
	/// <returns>The spawn new.</returns>
	/// <param name="spawnName">Spawn name.</param>
	/// <param name="mParent">M parent.</param>
	/// <param name="mAutoDestroyTime">M auto destroy time.</param>
	public Transform DoSpawnNew(string spawnName,Transform mParent,float mAutoDestroyTime=0){
		Transform trans = Spwan(spawnName, mParent, Vector3.zero, Quaternion.identity,"GamePrefab/UIViewPool/");
		// Only zero turns the timer off, so any other value starts the delayed return.
		if(mAutoDestroyTime!=0)
			StartCoroutine(YieldDestory(trans,mAutoDestroyTime));
		return trans;
	}

	/// <summary>
	/// This runs as a Unity coroutine on the pool's object, so if that object is deactivated or
	/// destroyed first, the coroutine stops and the spawned object is never returned.
	/// </summary>
	IEnumerator YieldDestory(Transform mObj,float mTime){
		yield return new WaitForSeconds(mTime);
		DoDeSpawn(mObj);
	}
	
	/// <summary>
	/// 回收
	/// </summary>
	/// <param name="trans">Trans.</param>
	public void DoDeSpawn(Transform trans){
		Despwan(trans,true);
	}
}
