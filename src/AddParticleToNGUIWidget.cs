/// <summary>
/// 游戏特效粒子显示需要添加 Custom/Particle 这个材质,
/// 由于 NGUI  中的图集 以及 UIWidget 不能直接和这个材质一起使用,需要借助这个控制脚本使用
///
/// 该脚本可以在每个 挂载了 游戏粒子系统的预制中 进行 手动管理
/// 也可以写在 这类 NGUI 的管理器中 统一管理
/// </summary>
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class AddParticleToNGUIWidget : MonoBehaviour
{
    public  UIWidget   widget;

    private ParticleSystem m_Particle;
    private Renderer m_ParticleRenderer;

    void Start()
    {
        m_Particle = GetComponent <ParticleSystem>();
        m_ParticleRenderer = m_Particle.GetComponent <Renderer>();

        Vector3 v = widget.transform.localPosition;
        // Ignores the widget's x: the particle sits at x 0, 100 units below the widget's local y,
        // at z -600; a widget at y 50 gives (0, -50, -600).
        m_Particle.transform.localPosition = new Vector3(0, v.y-100, -600);
    }

    /// <summary>
    /// 设置 渲染列表 使游戏特效粒子 位于 widget 之上
    /// </summary>

    void Update()
    {
        if (widget != null && widget.drawCall != null)
        {
            // Checked every frame because the draw call may be missing or change; one queue above
            // it renders the particle after the widget.
            int q = widget.drawCall.renderQueue + 1;

            m_ParticleRenderer.material.renderQueue = q;
        }
    }
}
