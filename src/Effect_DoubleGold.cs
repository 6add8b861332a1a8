using UnityEngine;

/// <summary>
/// 双倍星星标记 (挂在星星模型上)
/// </summary>
public class Effect_DoubleGold : MonoBehaviour
{
}
