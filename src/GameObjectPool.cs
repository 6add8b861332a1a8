/*
 * Keeps reusable copies of prefabs loaded from Resources, keyed by name. Each prefab is loaded
 * once and cached in listPrefabName. Spwan hands out a parked copy or instantiates a new one and
 * records it in dicOpen, while Despwan and addDisPool put copies into dicPool under a root created
 * in Awake. Objects are matched back by their name, which each instantiated copy is given as the
 * key, so renaming a spawned object stops Despwan from finding it. Clear destroys every open and
 * parked object but keeps the prefab cache.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameObjectPool<T> : MonoBehaviour where T : UnityEngine.Object
{
    public Transform root;
    public bool dontDestroyOnLoad;
    /// <summary>
    /// Running offset for parking active objects far from play: each park adds 100, so the first
    /// parked object sits at y 10100 and the next at 10200, and the value returns to 0 once it
    /// passes 1000000.
    /// </summary>
    private float DesPointY;
    private float DesPointX;
    private List<T> listPrefab = new List<T>();
    /// <summary>
    /// Prefab cache by name; a name maps to the first prefab loaded for it, so a later request with
    /// the same name but another path reuses that prefab.
    /// </summary>
    protected Dictionary<string, T> listPrefabName = new Dictionary<string, T>();

    /// <summary>
    /// dicOpen holds objects currently handed out and dicPool holds idle ones, each keyed by the
    /// name the object carries.
    /// </summary>
    public Dictionary<string, List<T>> dicOpen = new Dictionary<string, List<T>>();
    public Dictionary<string, List<T>> dicPool = new Dictionary<string, List<T>>();

    protected virtual void initInfo()
    {
    }

    /// <summary>
    /// The root must exist before anything is parked, since addDisPool and Despwan parent objects
    /// under it; initInfo runs last so subclasses can rely on the root.
    /// </summary>
    protected virtual void Awake()
    {
        GameObject mRoot = NGUITools.AddChildNew(gameObject);
        // Named after the concrete pool type, e.g. PoolRoot(PoolEffect).
        mRoot.name = string.Format("PoolRoot({0})", GetType().Name);
        root = mRoot.transform;
        initInfo();
    }

    /// <summary>
    /// 从内存池中生成一个对象出来
    /// </summary>
    /// <param name="mName">预制体名称</param>
    /// <returns>生产的对象</returns>    
    public T Spwan(string mName, Transform mParent, Vector3 mPosition, Quaternion mRotation, string mPath)
    {
        //如果预制体列表中没有
        if (listPrefabName.ContainsKey(mName) == false)
        {
            //从资源文件夹加载资源
            T mPrefab = Resources.Load<T>(mPath + mName);
            //将该预制体添加到预制体列表中
            if (mPrefab != null)
            {
                listPrefab.Add(mPrefab);
                listPrefabName.Add(mName, mPrefab);
            }
        }
        // Returns null with an error log when no prefab could be loaded, even if dicPool holds
        // objects under that name.
        T mObj = null;
        if (listPrefabName.ContainsKey(mName))
        {
            //如果内存池中有未使用的物体，则直接拿出来使用
            if (dicPool.ContainsKey(mName) && dicPool[mName].Count > 0)
            {
                // Takes the oldest parked object first, since parking appends to the end of the
                // list.
                mObj = dicPool[mName][0];

                //从原来的列表中删除
                dicPool[mName].RemoveAt(0);
            }
            else //如果对象池中没有该对象的对应池，或者池子里已经没有该类元素，则实例化一个出来使用
            {
                //实例化该预制体 
                mObj = Instantiate(listPrefabName[mName]) as T;
                //name是不带"(Clone)"的名字
                mObj.name = mName;

                //不销毁对象
                if (dontDestroyOnLoad)
                {
                    // Only new instances get DontDestroyOnLoad here; reused ones keep whatever
                    // they had.
                    DontDestroyOnLoad(mObj);
                }
            }

            //如果从未生成的列表中，则添加到已生成的列表中
            if (!dicOpen.ContainsKey(mName))
            {
                dicOpen[mName] = new List<T>();
            }
            dicOpen[mName].Add(mObj);

            //只有GameObject或Component类型的资源，可以根据坐标参数执行显示位置
            if ((mObj is GameObject) || (mObj is Component))
            {
                // For a Component type such as Transform, the owning GameObject is moved; scale is
                // reset to one and the object activated so a parked or deactivated copy shows
                // again.
                GameObject game = null;
                if (mObj is GameObject)
                {
                    game = mObj as GameObject;
                }
                else if (mObj is Component)
                {
                    game = (mObj as Component).gameObject;
                }

                //设置游戏显示的坐标
                game.transform.parent = mParent;
                // Position and rotation are local to mParent; a null parent places the object at
                // the scene root.
                game.transform.localPosition = mPosition;
                game.transform.localRotation = mRotation;
                game.transform.localScale = Vector3.one;
                game.SetActive(true);
            }
        }
        else
        {
            Debug.LogError(string.Format("内存池中不存在名称为：{0}的预制体，请先添加后再获取。", mName));
        }
        return mObj;
    }

    public void AddDisPools(string mName, string mPath, int num)
    {
        // Each pass instantiates a fresh copy, so calling this again adds num more rather than
        // topping up; a num of zero or less does nothing.
        for (int i = 0; i < num; i++)
        {
            addDisPool(mName, mPath, true);
        }
    }

    public T addDisPool(string mName, string mPath, bool useActive = false, T mObject = null)
    {
        //如果预制体列表中没有
        if (listPrefabName.ContainsKey(mName) == false)
        {
            //从资源文件夹加载资源
            T mPrefab = Resources.Load<T>(mPath + mName);
            //将该预制体添加到预制体列表中
            if (mPrefab != null)
            {
                listPrefab.Add(mPrefab);
                listPrefabName.Add(mName, mPrefab);
            }
        }
        T mObj = null;
        // A passed-in mObject is adopted even if no prefab exists under mName; it is renamed to
        // mName so Despwan can match it later.
        if (mObject != null || listPrefabName.ContainsKey(mName))
        {
            if (mObject == null)
            {
                //实例化该预制体 
                mObj = Instantiate(listPrefabName[mName]) as T;
            }
            else
            {
                mObj = mObject;
            }
            //name是不带"(Clone)"的名字
            mObj.name = mName;

            //将该对象添加到池中
            if (!dicPool.ContainsKey(mName))
            {
                dicPool[mName] = new List<T>();
            }
            dicPool[mName].Add(mObj);

            //只有GameObject或Component类型的资源，可以根据坐标参数执行显示位置
            if ((mObj is GameObject) || (mObj is Component))
            {
                GameObject game = null;
                if (mObj is GameObject)
                {
                    game = mObj as GameObject;
                }
                else if (mObj is Component)
                {
                    game = (mObj as Component).gameObject;
                }

                //将生成的物体添加到内存池的根节点下
                game.transform.parent = root;

                // useActive true deactivates the copy; otherwise it stays active and is moved far
                // up on y by the shared offset.
                if (useActive)
                {
                    game.SetActive(false);
                }
                else
                {
                    //设置游戏初始位置
                    DesPointY += 100;
                    DesPointX += 100;
                    if (DesPointY > 1000000) DesPointY = 0;
                    if (DesPointX > 1000000) DesPointX = 0;
                    game.transform.position = new Vector3(0, 10000 + DesPointY, 0);
                }
            }
        }
        else
        {
            Debug.LogError(string.Format("内存池中不存在名称为：{0}的预制体，请先添加后再获取。", mName));
        }
        return mObj;
    }

    /// <summary>
    /// 从内存池中释放一个对象
    /// </summary>
    public void Despwan(T mObj, bool useActive = false)
    {
        // Null is ignored.
        if (mObj == null)
        {
            return;
        }

        //物体的原名称
        string oldName = mObj.name;
        // Only objects listed in dicOpen under their current name are returned to the pool;
        // anything else falls through the empty branches with no change.
        if (dicOpen.ContainsKey(oldName))
        {
            if (dicOpen[oldName].Contains(mObj))
            {
                //将该对象从已使用队列中移除
                dicOpen[oldName].Remove(mObj);

                //将该对象添加到已释放列表中
                if (!dicPool.ContainsKey(oldName))
                {
                    dicPool[oldName] = new List<T>();
                }
                dicPool[oldName].Add(mObj);

                if ((mObj is GameObject) || (mObj is Component))
                {
                    GameObject game = null;
                    if (mObj is GameObject)
                    {
                        game = mObj as GameObject;
                    }
                    else if (mObj is Component)
                    {
                        game = (mObj as Component).gameObject;
                    }

                    // Deactivation happens before reparenting; without useActive the object stays
                    // active and is parked on the far y offset instead. Local scale is not reset
                    // here; Spwan resets it on reuse.
                    if (useActive)
                    {
                        game.SetActive(false);
                    }

                    //重新将该物体添加到内存池的根节点下
                    game.transform.parent = root;

                    if (!useActive)
                    {
                        //设置游戏初始位置
                        DesPointY += 100;
                        DesPointX += 100;
                        if (DesPointY > 1000000) DesPointY = 0;
                        if (DesPointX > 1000000) DesPointX = 0;
                        game.transform.position = new Vector3(0, 10000 + DesPointY, 0);
                    }
                }
            }
            else
            {
                //如果该对象并不在已生成的列表中，可能是代码逻辑错误（Despwan调用次数多于了Spwan），也可能是内存池以外的元素
            }
        }
        else
        {
            //该对象类型未曾添加到列表中，可能是代码逻辑错误（Despwan调用次数多于了Spwan），也可能是内存池以外的元素
        }
    }

    public void Clear()
    {
        ClearDic(dicOpen);
        ClearDic(dicPool);
    }

    protected void ClearDic(Dictionary<string, List<T>> mDic)
    {
        // Null entries, including objects Unity has already destroyed, are skipped; Component
        // entries take their whole GameObject with them.
        foreach (List<T> mList in mDic.Values)
        {
            for (int i = 0; i < mList.Count; i++)
            {
                if (mList[i] != null)
                {
                    if (mList[i] is Component)
                    {
                        Destroy((mList[i] as Component).gameObject);
                    }
                    else
                    {
                        Destroy(mList[i]);
                    }
                }
            }
            mList.Clear();
        }
        // listPrefab and listPrefabName are untouched, so later spawns reuse the cached prefabs.
        mDic.Clear();
    }
}
