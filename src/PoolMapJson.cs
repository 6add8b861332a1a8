/*
 * Static lookup of map JSON text assets by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolMapJson
{
    public static Dictionary<string, TextAsset> dicMapJson = new Dictionary<string, TextAsset>();

    public static TextAsset GetMapJson(string jsonName)
    {
        // Indexes the dictionary directly, so an unknown jsonName throws KeyNotFoundException.
        return dicMapJson[jsonName];
    }
}
