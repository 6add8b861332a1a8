using UnityEngine;

/// <summary>
/// UI角色模型：把模型相机渲染到界面的 UITexture 上
/// </summary>
public class CameraRenderPic : MonoBehaviour
{
    /// <summary>
    /// 新建 RenderTexture，模型相机渲染到它，UITexture 显示它
    /// </summary>
    public void SetTexture(UITexture tex, int index)
    {
        Camera cam = GetComponentInChildren<Camera>(true);
        RenderTexture rt = new RenderTexture(512, 512, 24);
        rt.name = "RoleTex_" + index;
        cam.targetTexture = rt;
        tex.mainTexture = rt;
    }
}
