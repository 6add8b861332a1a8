// Stand-in for NGUI (modified): the NGUITools helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    // Puts go and everything below it on the layer.
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.DestroyImmediate(obj);
    }

    // A new empty child of parent, on its layer, at its origin.
    public static GameObject AddChildNew(GameObject parent)
    {
        GameObject go = new GameObject();
        go.layer = parent.layer;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return go;
    }
}
