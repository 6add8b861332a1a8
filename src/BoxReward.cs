/*
 * A plain pair of an item id and its count, used for a box reward.
 */
using UnityEngine;

public class BoxReward{
	/// <summary>
	/// 道具ID
	/// </summary>
	public int itemID;
	/// <summary>
	/// 道具数量
	/// </summary>
	public int num;
}
