/*
 * Loads skin prefabs from GamePrefab/GameSkin/ through the inherited pool and places each one
 * under root, far below the origin according to its id. It remembers the latest transform per id
 * and returns skins to the pool with the flag set to false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏皮肤的池子
/// </summary>
public class PoolSkin : GameObjectPool<Transform> {

	Dictionary<int,Transform> dicSkin = new Dictionary<int, Transform>();

	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="spawnName">Spawn name.</param>
	public Transform DoSpawn(string spawnName,int mID){
		// The offset keeps skins with different ids apart: mID 2 places the skin at y = -20000.
		Transform trans = Spwan(string.Format("{0}",spawnName,mID),root,Vector3.zero+Vector3.down*mID*10000,Quaternion.identity,"GamePrefab/GameSkin/");
		// A second spawn with the same id replaces the stored transform for that id.
		dicSkin[mID] = trans;
		return dicSkin[mID];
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
