/*
 * Turns a crushable box into an obstacle that, when a collision reaches it, stops moving, hides
 * its colliders and renderers, spawns a break effect with a sound, and deactivates two seconds
 * later.
 */
using UnityEngine;
/// <summary>
/// 遇到触发器，箱子破裂动画。只播放一次
/// </summary>
public class ObstacleBox : ObstacleBase {
    public ObstacleBox() : base() { }

    public override int GetSubType()
    {
        return 0;
    }


    /// <summary>
    /// Maps the first material of the first child MeshRenderer to a model name; any unknown
    /// material, or no renderer at all, gives an empty string.
    /// </summary>
    protected string GetModelNameUnity()
    {
        MeshRenderer meshRenderer = GetComponentInChildren<MeshRenderer>();
        if (meshRenderer != null)
        {
            if (meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
            {
                return "candestroy";
            }
            if (meshRenderer.sharedMaterials[0].name.Equals("bing"))
            {
                return "IceEnd";
            }
            if (meshRenderer.sharedMaterials[0].name.Equals("dapao_004"))
            {
                return "candestroy2";
            }
        }

        return string.Empty;
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }


	public override void Awake()
    {
        base.Awake();

        m_IsCanCrushed = true;


    }

    public override void OnCollisionRegister(Collision collision)
    {
        Pause();
        SetCollidersEnabled(false);
        SetRenderersEnabled(false);

        // The effect sits one unit toward negative z from the box and is parented to it, so
        // DestroyLocal's deactivation after two seconds also hides the effect.
        GameObject crushEffect = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2).gameObject;
        crushEffect.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1);
        crushEffect.transform.parent = this.gameObject.transform;
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);


        DestroyLocal(2);
    }
}
