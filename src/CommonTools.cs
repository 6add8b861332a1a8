using UnityEngine;

/// <summary>
/// 通用工具
/// </summary>
public static class CommonTools
{
    /// <summary>
    /// 单帧最大时长, 卡顿时角色一帧不会移动过远
    /// </summary>
    private const float MAX_DELTA_TIME = 1f / 30f;

    /// <summary>
    /// 调整后的帧间隔 (角色移动)
    /// </summary>
    public static float GetDeltaTime_Adjust()
    {
        return Mathf.Min(Time.deltaTime, MAX_DELTA_TIME);
    }
}
