/*
 * Defines a ground tile whose model name comes from its first child mesh and material, or from its
 * first child sprite when it has no MeshFilter; it ignores collisions.
 */
using UnityEngine;
/// <summary>
/// 脚底下的默认安全区域。不需要任何动画，碰撞器一直开启
/// </summary>
public class ObstacleGround : GroundBase {
    public ObstacleGround() : base() { }

    /// <summary>
    /// Each branch needs both the mesh name and the first material name to match; the checks run in
    /// order and the first match wins, so for example mesh Quad with material huang_003 gives
    /// BackGroundPath.
    /// </summary>
    protected string GetModelNameUnity()
    {
        MeshFilter meshFilter = gameObject.GetComponentInChildren<MeshFilter>();
        if (meshFilter != null)
        {
            MeshRenderer meshRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
            if (meshRenderer != null && meshRenderer.sharedMaterials != null)
            {
                if (meshFilter.sharedMesh.name.Equals("beijing01") && meshRenderer.sharedMaterials[0].name.Equals("beijing"))
                {
                    return "BackGround01";
                }
                if (meshFilter.sharedMesh.name.Equals("beijing") && meshRenderer.sharedMaterials[0].name.Equals("beijing"))
                {
                    return "BackGround";
                }
                if (meshFilter.sharedMesh.name.Equals("beijing") && meshRenderer.sharedMaterials[0].name.Equals("beijing1"))
                {
                    return "BackGround02";
                }
                if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_007"))
                {
                    return "BackGround05";
                }
                if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_004"))
                {
                    return "BackGroundOrgan";
                }
                if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_003"))
                {
                    return "BackGroundPath";
                }
                if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_015"))
                {
                    return "BackGroundSaw";
                }
                if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_017"))
                {
                    return "BackGroundbrand";
                }
                if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_006"))
                {
                    return "BackGroundtube";
                }
                // Mesh beijing01 gives BackGround01 with either the beijing or the beijing1
                // material.
                if (meshFilter.sharedMesh.name.Equals("beijing01") && meshRenderer.sharedMaterials[0].name.Equals("beijing1"))
                {
                    return "BackGround01";
                }
            }
        }
        else
        {
            // The sprite checks run only when no MeshFilter exists; a MeshFilter whose names match
            // nothing returns an empty string without looking at sprites.
            SpriteRenderer spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            if (spriteRenderer != null)
            {

                if (spriteRenderer.sprite.name == "YellowBG")
                {
                    return "BackGround03";
                }
                if (spriteRenderer.sprite.name == "YellowStart")
                {
                    return "BackGround04";
                }
            }
        }



        // An empty string means no known mesh, material or sprite combination matched.
        return string.Empty;

    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    /// <summary>
    /// Ground does not react to collisions.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {
        
    }
}
