/*
 * Holds a list of pool entries edited in the inspector and exposes the most recently awakened
 * instance through a static field.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Prefab list.
/// </summary>
public class PrefabList : MonoBehaviour {
    public static PrefabList instance;
    public List<MapPoolGameObjectInfo> list = new List<MapPoolGameObjectInfo>();
	// Use this for initialization
    public void Awake()
    {
        instance = this;
    }
}
