/*
 * Keeps one lazily created EffectController that caches effect GameObjects by name and parks
 * inactive ones under its own transform at local zero. AddEffect registers an object. Both
 * ActiveEffect overloads look it up with GetEffectByName, then either start it through Play or
 * send it back to the parking spot. CloseAllEffect parks every cached effect.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EffectController : MonoBehaviour
{
    /// <summary>
    /// Shared instance; Unity's == null is also true once its GameObject is destroyed, so Builder
    /// then creates a new one.
    /// </summary>
    static EffectController m_effectController;

    //缓存特效
    public Dictionary<String, GameObject> m_effects = new Dictionary<string, GameObject>();

    public static EffectController Builder()
    {
        if (m_effectController == null)
        {
            m_effectController = new GameObject("EffectController").AddComponent<EffectController>();
        }
        return m_effectController;
    }

    public void AddEffect(String name, GameObject _obj, Boolean active = false)
    {
        if (!active)
        {
            // Only inactive effects are parked; active ones keep their current parent.
            _obj.transform.parent = transform;
        }
        // Dictionary.Add throws ArgumentException when name is already cached.
        this.m_effects.Add(name, _obj);
        _obj.SetActive(active);
    }

    public GameObject GetEffectByName(String name)
    {
        if (this.m_effects.ContainsKey(name))
            return this.m_effects[name];

        return null;
    }

    /// <summary>
    /// 激活特效
    /// </summary>
    /// <param name="name">按Key</param>
    /// <param name="active">播放或关闭</param>
    /// <returns></returns>
    public GameObject ActiveEffect(String name, Boolean active, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        GameObject obj = GetEffectByName(name);
        // An unknown name returns null and changes nothing.
        if (obj != null)
        {
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            if (parent != null)
            {
                obj.transform.parent = parent;
            }
          
            obj.SetActive(active);
            if (active)
            {
                Play(obj);
            }
            else
            {
                // Deactivating re-parents the object here and zeroes its local position,
                // overriding the position and parent set just above; the rotation stays.
                obj.transform.parent = transform;
                obj.transform.localPosition = Vector3.zero;
            }
            
        }

        return obj;
    }

    public static void Play(GameObject gameObj)
    {
        gameObj.SetActive(true);
        // The true argument includes inactive children, so every particle system under the object
        // is restarted.
        ParticleSystem[] pss = gameObj.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < pss.Length; i++)
        {
            pss[i].Play();
        }
    }

    /// <summary>
    /// 激活特效
    /// </summary>
    /// <param name="name">按Key</param>
    /// <param name="active">播放或关闭</param>
    /// <returns></returns>
    public GameObject ActiveEffect(String name, Boolean active)
    {
        GameObject obj = GetEffectByName(name);
        if (obj != null)
        {
            obj.SetActive(active);
            if (active)
            {
                Play(obj);
            }
            else
            {
                obj.transform.parent = transform;
                obj.transform.localPosition = Vector3.zero;
            }
        }

        return obj;
    }

    public void CloseAllEffect()
    {
        foreach (KeyValuePair<String, GameObject> keyValue in m_effects)
        {
            // Destroyed entries stay in the dictionary and compare equal to null, so they are
            // skipped.
            if (keyValue.Value != null)
            {
                keyValue.Value.SetActive(false);
                keyValue.Value.transform.parent = transform;
                keyValue.Value.transform.localPosition = Vector3.zero;
            }
        }
    }
}
