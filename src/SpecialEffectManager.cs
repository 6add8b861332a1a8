/*
 * Awake publishes the instance and creates the name-to-template cache, so ActiveEffect works only
 * after it has run. ActiveEffect resolves the template through the cache, spawns a copy, hands it
 * to PlayParticles and schedules its destruction.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialEffectManager : MonoBehaviour, IScenePreload
{
    public GameObject[]                  preloadedEffects;
    private Dictionary<string, GameObject> m_InstantiatedEffects;
    public SpecialEffectManager() { }
    static private SpecialEffectManager ms_Instance = null;
    static public SpecialEffectManager Instance { get { return ms_Instance; } }
    public void                      Load()
    {
    }

    public GameObject                ActiveEffect(string name, Vector3 worldPosition, Quaternion rotation, Transform parent = null)
    {
        GameObject prefab = null;
        // A name whose load failed is stored as null, so every later call retries Resources.Load
        // for it.
        m_InstantiatedEffects.TryGetValue(name, out prefab);
        if (prefab == null)
        {
            m_InstantiatedEffects[name] = Resources.Load<GameObject>(string.Format("GamePrefab/GameEffect/{0}", name));
            prefab = m_InstantiatedEffects[name];
        }

        GameObject ret = null;
        if (prefab != null)
        {
            ret = GameObject.Instantiate(prefab);
            ret.name = name + " (~AutoDestroy)";
            ret.transform.position = worldPosition;
            ret.transform.rotation = rotation;
            // Unity's parent setter keeps the world pose set above, so the copy stays at
            // worldPosition under the parent.
            if (parent != null) { ret.transform.parent = parent; }
            PlayParticles(ret);
            // The returned object stays valid only until this timer fires, five seconds after the
            // call.
            GameObject.Destroy(ret, 5.0f);
        }

        return ret;
    }

    private void                     Awake()
    {
        ms_Instance = this;
        GameObject.DontDestroyOnLoad(gameObject);
        m_InstantiatedEffects = new Dictionary<string, GameObject>();
    }

    private void                     PlayParticles(GameObject gameObj)
    {
        gameObj.SetActive(true);
        // Passing true also collects emitters on inactive children, so each one gets Play.
        ParticleSystem[] emitters = gameObj.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < emitters.Length; ++i)
        {
            emitters[i].Play();
        }
    }
}
