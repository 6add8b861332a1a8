/*
 * Sets the render queue of every material that ViewTools finds under this object to a fixed offset
 * from a panel's starting render queue. With a panel starting at 3000 and m_depth 2 the queue
 * becomes 3002, and without a panel the base is 3000.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanelSort : MonoBehaviour
{
    public enum Model
    {
        Update,
        Awake,
        Start,
        Enable
    }

    public int m_depth;
    /// <summary>
    /// Awake mode applies at once; Start and Enable modes apply after DelayExecute seconds; the
    /// Update value is not acted on here.
    /// </summary>
    public Model model = Model.Awake;

    public UIPanel m_panel;
    public int m_startingRenderQueue;
    int m_loadRenderQueu;

    public float DelayExecute = 0;

    protected void Awake()
    {
        if (model == Model.Awake)
        {
            Delay();
        }

    }
    void Start()
    {
        if (model == Model.Start)
        {
            Set();
        }
    }
    void OnEnable()
    {
        if (model == Model.Enable)
        {
            Set();
        }
    }


    void Set()
    {
        // Cancelling first keeps a quick disable and enable from queuing two runs, and because
        // Invoke finds Delay by its name, renaming that method stops it from running.
        CancelInvoke("Delay");
        Invoke("Delay", DelayExecute);

    }

    public void Delay()
    {


        if (m_panel)
        {
            m_startingRenderQueue = m_panel.startingRenderQueue + m_depth;
        }
        else
        {
            m_startingRenderQueue = 3000 + m_depth;
        }
        List<Material> materials = ViewTools.GetMaterialsByTargetEffect(gameObject);
        for (int i = 0; i < materials.Count; i++)
        {
            materials[i].renderQueue = m_startingRenderQueue;
        }


        m_loadRenderQueu = m_startingRenderQueue;


    }
}
