/*
 * Caches assets loaded from Resources, keyed by path, in one dictionary. Both the synchronous Load
 * and the coroutine-based LoadAsync fill it. A path is loaded again only when it is absent or its
 * cached entry has become null. On destroy, cached assets other than GameObjects and Components
 * are unloaded and the cache is emptied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScenePreloadManager : MonoBehaviour
{
	private Dictionary<string, Object> m_PreloadedObjects = new Dictionary<string, Object>();

	public List<IScenePreload> preloaderScripts;

	private void Start()
	{
		Object.Destroy(null);
	}

	private void OnDestroy()
	{
		foreach (string key in m_PreloadedObjects.Keys)
		{
			Object obj = m_PreloadedObjects[key];
			// Resources.UnloadAsset does not take GameObjects or Components, so those entries are
			// only dropped from the cache.
			if (obj != null && !(obj is GameObject) && !(obj is Component))
			{
				Resources.UnloadAsset(obj);
			}
		}
		m_PreloadedObjects.Clear();
	}

	public T Load<T>(string path) where T : Object
	{
		if (!m_PreloadedObjects.ContainsKey(path))
		{
			m_PreloadedObjects.Add(path, Resources.Load<T>(path));
		}
		else if (m_PreloadedObjects[path] == null)
		{
			m_PreloadedObjects[path] = Resources.Load<T>(path);
		}
		// The cast yields null when the cached object is not a T, for example a path first loaded
		// as a Texture2D and later asked for as a Sprite.
		return m_PreloadedObjects[path] as T;
	}

	public void LoadAsync<T>(string path, ResLoadFinish finished) where T : Object
	{
		if (!m_PreloadedObjects.ContainsKey(path))
		{
			ZS_CorController.CoroutineInit(ZS_CoroutineType.ResourcesLoad, OnLoadAsync<T>(path, finished));
		}
		else if (m_PreloadedObjects[path] == null)
		{
			ZS_CorController.CoroutineInit(ZS_CoroutineType.ResourcesLoad, OnLoadAsync<T>(path, finished));
		}
		else if (finished != null)
		{
			// On a cache hit the callback runs at once, inside this call, instead of after a
			// coroutine.
			finished(path, m_PreloadedObjects[path] as T);
		}
	}

	private IEnumerator OnLoadAsync<T>(string path, ResLoadFinish finished) where T : Object
	{
		ResourceRequest _rq = Resources.LoadAsync<T>(path);
		yield return _rq;
		T _t = _rq.asset as T;
		// An entry that another load stored while this request was pending is kept unless it is
		// null.
		if (!m_PreloadedObjects.ContainsKey(path))
		{
			m_PreloadedObjects.Add(path, _t);
		}
		else if (m_PreloadedObjects[path] == null)
		{
			m_PreloadedObjects[path] = _t;
		}
		if (finished != null)
		{
			finished(path, _t);
		}
	}
}
