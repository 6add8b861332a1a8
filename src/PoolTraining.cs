/*
 * Loads training UI prefabs from GamePrefab/GamePre/UITraining/ through the inherited pool, places
 * them at the origin under root, and returns them with the flag set to false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 训练界面的池子
/// </summary>
public class PoolTraining : GameObjectPool<Transform> {
	
	Dictionary<int,Transform> dicSkin = new Dictionary<int, Transform>();
	
	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="spawnName">Spawn name.</param>
	public Transform DoSpawn(string spawnName,int mID){
		// Every instance sits at the origin, so the id argument does not change where it is
		// placed.
		Transform trans = Spwan(spawnName,root,Vector3.zero,Quaternion.identity,"GamePrefab/GamePre/UITraining/");
		return trans;
	}
	
	/// <summary>
	/// 回收
	/// </summary>
	/// <param name="trans">Trans.</param>
	public void DoDeSpawn(Transform trans){
		Despwan(trans,false);
	}
	protected override void initInfo ()
	{
		base.initInfo ();
	}
	
	/// <summary>
	/// 获取游戏数据对象
	/// </summary>
	/// <returns>The game data module.</returns>
	public GameDataModule GetGameDataModule() {
		return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
	}
}
