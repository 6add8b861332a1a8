/*
 * Defines a side hole area that only reports the model name Hole and ignores collisions.
 */
using UnityEngine;
/// <summary>
/// 侧边空洞区域。没有碰撞事件，仅仅是一个表现上的区域显示
/// </summary>
public class ObstacleHole : GroundBase {
    public ObstacleHole() : base() { }

	protected string GetModelNameUnity()
    {
        return "Hole";
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    public override void OnCollisionRegister(Collision collision)
    {
        
    }
}
