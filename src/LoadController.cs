/*
 * Routes Resources loads, both sync and async, through one ScenePreloadManager component, created
 * on first use on a new GameObject that is kept across scene loads.
 */
using UnityEngine;

/// <summary>
/// 资源加载 (Resources 路径), 交给常驻的 ScenePreloadManager
/// </summary>
public static class LoadController
{
    private static ScenePreloadManager m_preloadManager = null;

    private static ScenePreloadManager PreloadManager
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed manager as null, so it is
            // recreated here.
            if (m_preloadManager == null)
            {
                GameObject _object = new GameObject("ScenePreloadManager");
                Object.DontDestroyOnLoad(_object);
                m_preloadManager = _object.AddComponent<ScenePreloadManager>();
            }
            return m_preloadManager;
        }
    }

    public static T Load<T>(string resourcesPath) where T : Object
    {
        return PreloadManager.Load<T>(resourcesPath);
    }

    public static void LoadAsync<T>(string path, ResLoadFinish finished) where T : Object
    {
        PreloadManager.LoadAsync<T>(path, finished);
    }
}
