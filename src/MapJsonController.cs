/*
 * Builds a map segment from JSON. CreateMap reads the text asset named from the theme and obstacle
 * id and makes an empty root with a MapElement. For each listed element, it takes an instance from
 * the map pool, parents and places it, resets it, and applies up to three tweens from embedded
 * JSON strings. Pool paths come from a linear search of PrefabList by element name. DoAddChild
 * runs last, so it collects fully configured children. The singleton Instance is created lazily.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 研究图模式 (GameLauncher.jsonMapTest): 按 JSON 地图数据拼出地图片段
/// </summary>
public class MapJsonController
{
    /// <summary>
    /// 地图 JSON: 片段中的元素
    /// </summary>
    [Serializable]
    public class MapJson
    {
        public List<ElementJson> elements = new List<ElementJson>();
    }

    /// <summary>
    /// 元素 JSON: 模型名称、编号、位置, 以及 ElementObject.WritePosition/WriteRotation/WriteScale 写出的动画数据
    /// </summary>
    [Serializable]
    public class ElementJson
    {
        public string name;
        public int index;
        public Vector3 position;
        public Vector3 rotation;
        /// <summary>
        /// Defaults to one, so JSON with no scale field keeps full scale, since JsonUtility leaves
        /// initialized values for missing keys.
        /// </summary>
        public Vector3 scale = Vector3.one;
        public string tweenPosition;
        public string tweenRotation;
        public string tweenScale;
    }

    private static MapJsonController instance;

    public static MapJsonController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MapJsonController();
            }
            return instance;
        }
    }

    /// <summary>
    /// 创建地图片段 "{theme}_map{obstacleId}", 元素从内存池取出
    /// </summary>
    public GameObject CreateMap(int theme, int obstacleId, bool isRespawn)
    {
        // Theme 2 and obstacle 15 give the name 2_map15, used both as the asset key and as the
        // root object's name.
        string _name = string.Format("{0}_map{1}", theme, obstacleId);
        MapJson _map = JsonUtility.FromJson<MapJson>(PoolMapJson.GetMapJson(_name).text);
        GameObject _mapObj = new GameObject(_name);
        MapElement _mapElement = _mapObj.AddComponent<MapElement>();
        for (int i = 0; i < _map.elements.Count; i++)
        {
            ElementJson _json = _map.elements[i];
            Transform _trans = PoolManager.instance.poolMap.CreateElement(_json.name, GetElementPath(_json.name));
            // Parenting comes first, so the local position, rotation and scale below are relative
            // to the new root.
            _trans.parent = _mapObj.transform;
            _trans.localPosition = _json.position;
            _trans.localEulerAngles = _json.rotation;
            _trans.localScale = _json.scale;
            ElementObject _element = _trans.GetComponent<ElementObject>();
            _element.m_index = _json.index;
            // The index is set first, so it is in place when OnReset runs.
            _element.OnReset();
            SetTween<TweenPosition>(_trans, _json.tweenPosition);
            SetTween<TweenRotation>(_trans, _json.tweenRotation);
            SetTween<TweenScale>(_trans, _json.tweenScale);
        }
        _mapElement.DoAddChild(isRespawn);
        return _mapObj;
    }

    /// <summary>
    /// 元素预制体路径 (场景 PrefabList 中登记的 objPath)
    /// </summary>
    private string GetElementPath(string mName)
    {
        for (int i = 0; i < PrefabList.instance.list.Count; i++)
        {
            if (PrefabList.instance.list[i] != null && PrefabList.instance.list[i].objName == mName)
            {
                return PrefabList.instance.list[i].objPath;
            }
        }
        // Returns an empty path when no entry matches; if names repeat, the first match wins.
        return string.Empty;
    }

    /// <summary>
    /// 按动画数据设置元素上的动画, 没有数据时不设置
    /// </summary>
    private void SetTween<T>(Transform mTrans, string mJson) where T : UITweener
    {
        // Null or empty data leaves any tween already on the pooled object unchanged.
        if (string.IsNullOrEmpty(mJson))
            return;
        ElementData _data = JsonUtility.FromJson<ElementData>(mJson);
        T _tween = mTrans.GetComponent<T>();
        if (_tween == null)
        {
            _tween = mTrans.gameObject.AddComponent<T>();
        }
        // T is fixed for each call, so only one branch runs; the shared fields below apply to
        // every tween type.
        if (_tween is TweenPosition)
        {
            (_tween as TweenPosition).from = _data.from;
            (_tween as TweenPosition).to = _data.to;
        }
        else if (_tween is TweenRotation)
        {
            (_tween as TweenRotation).from = _data.from;
            (_tween as TweenRotation).to = _data.to;
        }
        else if (_tween is TweenScale)
        {
            (_tween as TweenScale).from = _data.from;
            (_tween as TweenScale).to = _data.to;
        }
        _tween.delay = _data.delay;
        _tween.duration = _data.time;
        _tween.animationCurve = _data.curve;
        _tween.style = _data.style;
        _tween.triggerGroup = _data.GroupIndex;
    }
}
