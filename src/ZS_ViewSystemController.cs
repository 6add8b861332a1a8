/*
 * Keeps a registry of screen modules keyed by name and runs their open, close and toggle cycle
 * over panel roots that are created lazily under one UI root. Opening a view brings it forward in
 * two ways. Under NGUI it raises the view's panel depths from a per-layer counter. In every case
 * it pushes the other active roots back along z and puts the opened one at z 0. SetUIRoot must run
 * first, because registration adds components to that root and the depth counters start out empty.
 * CloseAllView closes every view and resets the counters, so depth does not keep growing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZS_ViewSystemController : RegisterAble<string, ZS_VIEW_INTERFACE>
{

    GameObject m_UIRoot;

    /// <summary>
    /// Starting depth of each layer, spaced so that one layer's counter can grow a long way before
    /// it reaches the next. The table is static, so every instance shares it.
    /// </summary>
    static Dictionary<ZS_ViewSystemLayout, int> m_viewLayerBaseDepth = new Dictionary<ZS_ViewSystemLayout, int>();

    /// <summary>
    /// Next free depth in each layer; every opened view moves it past its own panels.
    /// </summary>
    Dictionary<ZS_ViewSystemLayout, int> m_currentViewLayerDepth = new Dictionary<ZS_ViewSystemLayout, int>();

    int minViewGameObjPointZ = 0;

    /// <summary>
    /// Only views added through the generic overload get an entry here. Having an entry makes
    /// OpenView enable the component, and the value is the deactiveWhenClose flag.
    /// </summary>
    Dictionary<string, bool> m_monobehaviorViewDeactiveWhenClose = new Dictionary<string, bool>();
    /// <summary>
    /// Call this once, before any other method: the base table is static and Add throws if its keys
    /// already exist, so a second call or a second instance fails.
    /// </summary>
    public void SetUIRoot(GameObject _root)
    {
        m_UIRoot = _root;

        m_viewLayerBaseDepth.Add(ZS_ViewSystemLayout.VL_BOTTOM, 1);
        m_viewLayerBaseDepth.Add(ZS_ViewSystemLayout.VL_NORMAL, 10000);
        m_viewLayerBaseDepth.Add(ZS_ViewSystemLayout.VL_FORWARD, 100000);

        m_currentViewLayerDepth.Add(ZS_ViewSystemLayout.VL_BOTTOM, m_viewLayerBaseDepth[ZS_ViewSystemLayout.VL_BOTTOM]);
        m_currentViewLayerDepth.Add(ZS_ViewSystemLayout.VL_NORMAL, m_viewLayerBaseDepth[ZS_ViewSystemLayout.VL_NORMAL]);
        m_currentViewLayerDepth.Add(ZS_ViewSystemLayout.VL_FORWARD, m_viewLayerBaseDepth[ZS_ViewSystemLayout.VL_FORWARD]);
    }

    /// <summary>
    /// 添加一个 View
    /// </summary>
    /// <typeparam name="T">必须由 MonoBehavor 和 ZS_VIEW_INTERFACE 派生出来</typeparam>
    /// <param name="deactiveWhenClose">当view关闭时，gameobj 是否要deactive</param>
    public void RegisterViewModule<T>(bool deactiveWhenClose = true) where T : MonoBehaviour, ZS_VIEW_INTERFACE
    {
        // The component sits on the UI root itself, and it starts disabled when it should only run
        // while its view is open.
        T uiController = m_UIRoot.AddComponent<T>();

        if (deactiveWhenClose)
        {
            uiController.enabled = false;
        }

        ZS_VIEW_INTERFACE uiInterface = uiController;

        // Add throws on a duplicate name, so each view name can be registered this way only once.
        m_monobehaviorViewDeactiveWhenClose.Add(uiInterface.GetName(), deactiveWhenClose);

        // No layer is recorded here, so GetViewLayer treats these views as VL_NORMAL.
        Register(uiInterface.GetName(), uiInterface);
        uiInterface.RegisterEvents(ZS_Entity<ZS_EVENT_MANAGER>.GetEntity());
    }

    /// <summary>
    /// 重置view的层级，这么做是为了防止每次切场景之后里面的depth一直累计，该调的地方还是要调用的（游戏调用）
    /// </summary>
    protected void ResetDepthBaseValue()
    {
        // Rebuilt from the static bases, so the next view opened in each layer starts again at 2,
        // 10001 or 100001.
        m_currentViewLayerDepth = new Dictionary<ZS_ViewSystemLayout, int>();
        m_currentViewLayerDepth.Add(ZS_ViewSystemLayout.VL_BOTTOM, m_viewLayerBaseDepth[ZS_ViewSystemLayout.VL_BOTTOM]);
        m_currentViewLayerDepth.Add(ZS_ViewSystemLayout.VL_NORMAL, m_viewLayerBaseDepth[ZS_ViewSystemLayout.VL_NORMAL]);
        m_currentViewLayerDepth.Add(ZS_ViewSystemLayout.VL_FORWARD, m_viewLayerBaseDepth[ZS_ViewSystemLayout.VL_FORWARD]);
    }

    /// <summary>
    /// Layer membership by view name; a view that is in no list counts as VL_NORMAL.
    /// </summary>
    Dictionary<ZS_ViewSystemLayout, List<string>> m_viewLayers = new Dictionary<ZS_ViewSystemLayout, List<string>>();

    public void RegisterViewModule(ZS_VIEW_INTERFACE view, ZS_ViewSystemLayout viewLayer = ZS_ViewSystemLayout.VL_NORMAL)
    {
        Register(view.GetName(), view);
        view.RegisterEvents(ZS_Entity<ZS_EVENT_MANAGER>.GetEntity());

        if (!m_viewLayers.ContainsKey(viewLayer))
        {
            m_viewLayers.Add(viewLayer, new List<string>());
        }

        m_viewLayers[viewLayer].Add(view.GetName());
    }


    public void UnRegisterViewModule(ZS_VIEW_INTERFACE view)
    {
        // Only the registry entry is removed; the cached panel root, the layer list and the close
        // flag keep their entries.
        UnRegister(view.GetName());
    }


    /// <summary>
    /// Panel root for each view name, built by ViewInit on first open and reused after that; a
    /// destroyed root reads as null and is built again.
    /// </summary>
    Dictionary<string, GameObject> m_panelRoots = new Dictionary<string, GameObject>();

    public void ToggleView(string viewName)
    {
        ZS_VIEW_INTERFACE view = GetByKey(viewName);
        if (view == null)
        {
            return;
        }
        // A root that was never built, was destroyed or is hidden counts as closed, so the toggle
        // opens it.
        if (!m_panelRoots.ContainsKey(viewName) || m_panelRoots[viewName] == null || !m_panelRoots[viewName].activeSelf)
        {
            OpenView(viewName);
        }
        else
        {
            CloseView(viewName);
        }

    }

    public void OpenView(string viewName)
    {
        ZS_VIEW_INTERFACE view = GetByKey(viewName);
        if (view == null)
        {
            return;
        }

        // The root is built only once, then parented under the UI root with its local scale set
        // back to one.
        if (!m_panelRoots.ContainsKey(viewName) || m_panelRoots[viewName] == null)
        {
            m_panelRoots[viewName] = view.ViewInit();
            m_panelRoots[viewName].transform.parent = m_UIRoot.transform;
            m_panelRoots[viewName].transform.localScale = Vector3.one;
        }

        m_panelRoots[viewName].SetActive(true);

        // Depths are raised for every view (both UI sets are NGUI screens); the z ordering below runs either way.
        {
            AdjustViewDepth(view);
        }

        // Views from the generic overload may have been disabled on close, so they are enabled
        // again here.
        if (m_monobehaviorViewDeactiveWhenClose.ContainsKey(viewName))
        {
            MonoBehaviour monobehavior = view as MonoBehaviour;
            monobehavior.enabled = true;
        }

        // Runs after SetActive(true), so the opened root is shifted back along with the others and
        // then moved to the front.
        SetPositionZ(viewName);

        view.ViewOpen();
    }

    /// <summary>
    /// 设置Z轴位置，通过前后移动调整渲染顺序。
    /// </summary>
    /// <param name="viewName"></param>
    private void SetPositionZ(string viewName)
    {
        if (m_panelRoots.ContainsKey(viewName) && m_panelRoots[viewName] != null)
        {
            foreach (var kv in m_panelRoots)
            {
                if (kv.Value != null && kv.Value.activeSelf)
                {
                    // Each active root moves 100 back, and a root already at 3000 or more snaps to
                    // (0, 0, 3000), which also clears its x and y. For example, 2950 becomes 3050,
                    // then 3000 on the next open.
                    if (kv.Value.transform.localPosition.z >= 3000)
                    {
                        kv.Value.transform.localPosition = new Vector3(0, 0, 3000);
                    }
                    else
                    {
                        kv.Value.transform.localPosition += new Vector3(0, 0, 100);
                    }
                }
            }

            // The opened root ends at z 0, in front of the others, whatever the loop did to it.
            m_panelRoots[viewName].transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    public ZS_ViewSystemLayout GetViewLayer(ZS_VIEW_INTERFACE view)
    {
        // Returns the first layer whose list holds the name.
        foreach (var kv in m_viewLayers)
        {
            if (kv.Value.Contains(view.GetName()))
            {
                return kv.Key;
            }
        }

        return ZS_ViewSystemLayout.VL_NORMAL;
    }


    /// <summary>
    /// Sets each UIPanel under the root, inactive ones included, to depth plus its OriginalDepth,
    /// so the panels keep their order within the view. Returns the largest OriginalDepth, or 0 when
    /// there is no root or no panels.
    /// </summary>
    public int SetViewDepth(ZS_VIEW_INTERFACE viewModule, int depth)
    {
        int offset = 0;
        if (m_panelRoots.ContainsKey(viewModule.GetName()))
        {
            GameObject root = m_panelRoots[viewModule.GetName()];
            var panels = root.GetComponentsInChildren<UIPanel>(true);
            foreach (var panel in panels)
            {
                offset = Mathf.Max(offset, panel.OriginalDepth);
                panel.depth = depth + panel.OriginalDepth;
            }
        }

        return offset;
    }

    /// <summary>
    /// 刷新层级关系，保证面板不会被遮住
    /// </summary>
    /// <param name="view"></param>
    public void AdjustViewDepth(ZS_VIEW_INTERFACE view)
    {
        ZS_ViewSystemLayout viewLayer = GetViewLayer(view);

        // Example: with the VL_NORMAL counter at 10000 and panels whose OriginalDepth is 0 and 3,
        // depth is 10001, the panels get 10001 and 10004, and the counter ends at 10004, so the
        // next view starts at 10005.
        int depth = ++m_currentViewLayerDepth[viewLayer];
        int offset = SetViewDepth(view, depth);

        m_currentViewLayerDepth[viewLayer] += offset;
    }

    /// <summary>
    /// tip 可以在这个list中加
    /// </summary>
    List<string> m_tips = new List<string>();

    public void CloseView(string viewName)
    {
        ZS_VIEW_INTERFACE view = GetByKey(viewName);
        if (view == null)
        {
            return;
        }
        // A view that was never opened has no root, so nothing happens and ViewClose is not
        // called.
        if (m_panelRoots.ContainsKey(viewName))
        {
            if (m_panelRoots[viewName] == null)
            {
                return;
            }
            m_panelRoots[viewName].SetActive(false);
            view.ViewClose();

            if (m_monobehaviorViewDeactiveWhenClose.ContainsKey(viewName))
            {
                MonoBehaviour monobehavior = view as MonoBehaviour;
                // The component is disabled when deactiveWhenClose was true and left enabled
                // otherwise.
                monobehavior.enabled = !m_monobehaviorViewDeactiveWhenClose[viewName];
            }
        }
    }

    public void CloseAllTips()
    {
        // CloseView skips names that are not registered or were never opened.
        foreach (string name in m_tips)
        {
            CloseView(name);
        }
    }

    public T GetViewModule<T>(string viewName) where T : class
    {
        // Returns null when the name is unknown or the module is not a T.
        return GetByKey(viewName) as T;
    }

    /// <summary>
    /// 界面是否开启
    /// </summary>
    /// <param name="viewName"></param>
    /// <returns></returns>
    public bool IsOpened(string viewName)
    {
        ZS_VIEW_INTERFACE view = GetByKey(viewName);
        if (view == null)
        {
            return false;
        }
        // Reports only the root's own active flag, not whether its parents are active.
        if (m_panelRoots.ContainsKey(viewName) && m_panelRoots[viewName] != null)
        {
            return m_panelRoots[viewName].activeSelf;
        }

        return false;
    }



    public void CloseAllView()
    {
        Dictionary<string, ZS_VIEW_INTERFACE>.KeyCollection viewNames = GetAllKeys();
        foreach (string viewName in viewNames)
        {
            CloseView(viewName);
        }

        // The counters are reset only after every view is closed, so views opened later start
        // again from each layer's base.
        ResetDepthBaseValue();
    }
}
