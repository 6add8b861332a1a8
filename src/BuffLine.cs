/*
 * Aiming-guide buff that draws a row of line segments from the player along its up direction,
 * shortening or bending the row where a raycast meets an obstacle. RegisterBuff loads the segment
 * prefab and sizes the array. OnUpdateBuff waits for the static BuffListen flag, builds the
 * segments and two helper transforms once, and then repositions them every frame. CancellationBuff
 * destroys everything it created, and the segments are hidden while the player is not in the
 * NORMAL state.
 */
using UnityEngine;

public class BuffLine : BuffBase
{
    /// <summary>
    /// One instantiated segment: ID is its slot index, and LineTrans is where positions and
    /// rotations are written each frame.
    /// </summary>
    public class LineItem
    {
        public int ID;
        public GameObject LineObj;
        public Transform LineTrans;
        public ParticleSystem LineParticle;

        public void SetMesh(bool value)
        {
            LineObj.SetActive(value);
        }
    }

    /// <summary>
    /// Static gate shared by every BuffLine: nothing is built or drawn until something sets it, and
    /// cancellation clears it.
    /// </summary>
    public static bool BuffListen = false;

    private Transform cachedTrans;
    private GameObject lineObjItem;
    private LineItem[] lineObjArray;
    private int lineObjArrayLength;
    /// <summary>
    /// Serves both as the raycast length and as an input to the size of the segment array.
    /// </summary>
    private float lineDistance = 4.5f;
    /// <summary>
    /// World-unit spacing between consecutive segments along the line.
    /// </summary>
    private float lineInterval = 0.75f;
    private Vector3 lineDir = Vector3.zero;
    /// <summary>
    /// Makes the segment creation in OnUpdateBuff happen only once per buff.
    /// </summary>
    private bool isInit = false;
    private ZSBoomAbstract cannonScript;
    private ObstacleWall obstacleWallScript;
    private ObstacleReflex reflexScript;
    private RaycastHit[] rayHits;
    private Transform lineOneObj;
    private Transform emptyPointObj;
    private Transform lineDirReflexObj;
    /// <summary>
    /// Per-frame results of the hit scan; isObstacle is cleared again after each frame's hit
    /// handling.
    /// </summary>
    private bool isObstacle = false;
    private bool isReflex = false;

    public BuffLine()
        : base()
    {
    }

    /// <summary>
    /// Also resets each segment's rotation to the player's, undoing any bent rotations from a
    /// reflection; every slot must already be instantiated.
    /// </summary>
    public void SetLineItemAllMesh(bool value)
    {
        for (int i = 0; i < lineObjArray.Length; i++)
        {
            lineObjArray[i].SetMesh(value);
            lineObjArray[i].LineTrans.eulerAngles = cachedTrans.eulerAngles;
        }
    }

    public override void Initialization(float mAdditionalTime)
    {
        // Runs first so RegisterBuff allocates lineObjArray before any update; the 1000-second
        // duration below is what the base countdown then runs down.
        base.Initialization(mAdditionalTime);
        buffType = BuffType.Line;
        propType = PropObstacleType.Line;
        propProbability = 0.005f;
        max_BuffTime = 1000;
        buffTime = max_BuffTime;
        buffIcon = string.Empty;
        buffIcon_bg = string.Empty;
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "2");
    }

    public override void OnUpdateBuff()
    {
        base.OnUpdateBuff();
        if (!BuffListen) return;

        if (cachedTrans == null && !isInit)
        {
            // Segments are parented to the transform of the GameObject from GetAniamtor, so they
            // move with it between frames.
            GameObject cachedObj = PlayerController.instance.GetAniamtor.gameObject;
            cachedTrans = cachedObj.transform;
            for (int i = 0; i < lineObjArray.Length; i++)
            {
                LineItem lineItem = new LineItem();
                GameObject obj = GameObject.Instantiate(lineObjItem);
                obj.transform.parent = cachedTrans;
                lineItem.ID = i;
                lineItem.LineObj = obj;
                lineItem.LineTrans = obj.transform;
                lineItem.LineParticle = obj.GetComponentInChildren<ParticleSystem>();
                lineObjArray[i] = lineItem;
            }
            // Unparented helpers: the first marks the hit point with its right axis on the surface
            // normal, and the second holds the reflected direction.
            emptyPointObj = new GameObject("emptyPointObj").transform;
            lineDirReflexObj = new GameObject("lineDirReflexObj").transform;
            isInit = true;
        }

        // Outside NORMAL the segments are hidden and no positions are computed.
        if (PlayerController.instance.m_playerType != PlayerType.NORMAL)
        {
            SetLineItemAllMesh(false);
            return;
        }

        lineDir = cachedTrans.up;
        for (int i = 0; i < lineObjArrayLength; i++)
        {
            if (i == 0)
            {
                // The first segment sits 0.2 × 5 = 1 unit ahead, and each later one is i × 0.75
                // past it, so index 3 lands 3.25 units from the player.
                lineObjArray[i].LineTrans.position = cachedTrans.position + lineDir * 0.2f * 5;
            }
            else
            {
                lineObjArray[i].LineTrans.position = lineObjArray[0].LineTrans.position + lineDir * i * lineInterval;
            }
        }

        lineOneObj = lineObjArray[0].LineTrans;
        Ray ray = new Ray(cachedTrans.position, lineDir);
        // Returns every hit within 4.5 units, not only the nearest one.
        rayHits = Physics.RaycastAll(ray, lineDistance);
        if (rayHits.Length > 0)
        {
            for (int i = 0; i < rayHits.Length; i++)
            {
                // The helpers are updated for every hit examined, so when the loop breaks they
                // describe the hit that matched.
                emptyPointObj.position = rayHits[i].point;
                emptyPointObj.right = rayHits[i].normal;
                lineDirReflexObj.position = rayHits[i].point;

                cannonScript = rayHits[i].transform.GetComponentInParent<ZSBoomAbstract>();
                obstacleWallScript = rayHits[i].transform.GetComponentInParent<ObstacleWall>();
                reflexScript = rayHits[i].transform.GetComponentInParent<ObstacleReflex>();

                // Cannons and walls are checked first, so an object with both a blocker and an
                // ObstacleReflex among its parents stops the line.
                if (cannonScript != null || obstacleWallScript != null)
                {
                    isObstacle = true;
                    isReflex = false;
                    break;
                }
                if (reflexScript != null)
                {
                    isObstacle = true;
                    isReflex = true;
                    break;
                }
            }

            if (isObstacle)
            {
                float dist = Vector3.Distance(lineOneObj.position, emptyPointObj.position);
                // At 4.5 units or more, visibility is left untouched and keeps whatever the
                // previous frame set.
                if (dist < lineDistance)
                {
                    // Number of whole intervals before the hit; a distance of 1.6, for example,
                    // gives show = 2.
                    int show = (int)(dist / lineInterval);
                    int hide = lineObjArrayLength - show;

                    if (isReflex)
                    {
                        // Rotates the normal-aligned frame about Z by 180 minus the angle between
                        // the line and the normal, so lineDirReflexObj.right becomes the outgoing
                        // direction.
                        float lineDirReflexAngle = 180 - Vector3.Angle(lineDir, emptyPointObj.right);
                        lineDirReflexObj.eulerAngles = emptyPointObj.eulerAngles + Vector3.forward * lineDirReflexAngle;
                        // If that right axis points straight back along the incoming line (dot
                        // about -1, since -Vector3.one.x is -1), the rotation is applied the other
                        // way around Z.
                        if (Mathf.Approximately(Vector3.Dot(lineDir, lineDirReflexObj.right), -Vector3.one.x))
                        {
                            lineDirReflexObj.eulerAngles = emptyPointObj.eulerAngles + Vector3.back * lineDirReflexAngle;
                        }

                        int k = 0;
                        // Shows every segment and resets their rotations; segments before show
                        // keep their straight positions.
                        SetLineItemAllMesh(true);
                        for (int i = show; i < lineObjArrayLength; i++)
                        {
                            if (i == show)
                            {
                                // The segment at the hit index starts 0.1 units off the hit point
                                // along the reflected direction, and later ones follow at k × 0.75
                                // from it, with k equal to 1 for the next one.
                                lineObjArray[i].LineTrans.position = emptyPointObj.position + lineDirReflexObj.right * 0.1f;
                                lineObjArray[i].LineTrans.eulerAngles = lineDirReflexObj.eulerAngles;
                                // Z becomes -(90 - z) of the reflected frame so the segment lies
                                // along the new direction.
                                lineObjArray[i].LineTrans.eulerAngles = new Vector3(lineObjArray[i].LineTrans.eulerAngles.x, lineObjArray[i].LineTrans.eulerAngles.y, -(90 - lineObjArray[i].LineTrans.eulerAngles.z));
                            }
                            else if (i > show)
                            {
                                lineObjArray[i].LineTrans.position = lineObjArray[show].LineTrans.position + lineDirReflexObj.right * k * lineInterval;
                                lineObjArray[i].LineTrans.eulerAngles = lineDirReflexObj.eulerAngles;
                                lineObjArray[i].LineTrans.eulerAngles = new Vector3(lineObjArray[i].LineTrans.eulerAngles.x, lineObjArray[i].LineTrans.eulerAngles.y, -(90 - lineObjArray[i].LineTrans.eulerAngles.z));
                            }
                            k++;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < lineObjArray.Length; i++)
                        {
                            // With show = 2, segments 0 to 2 stay visible and 3 onward are hidden,
                            // and all of them take the player's rotation.
                            lineObjArray[i].SetMesh((i <= show) ? true : false);
                            lineObjArray[i].LineTrans.eulerAngles = cachedTrans.eulerAngles;
                        }
                    }
                }
            }
            else
            {
                // Hits exist but none belongs to a blocker or reflector, so the full straight line
                // is shown.
                SetLineItemAllMesh(true);
            }

            isObstacle = false;
        }
        else
        {
            SetLineItemAllMesh(true);
        }
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    public override void RefreshTime()
    {
        base.RefreshTime();
    }

    /// <summary>
    /// 注册该Buff的功能
    /// </summary>
    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        lineObjItem = LoadController.Load<GameObject>("GamePrefab/GameEffect/Eff_fuzhuxian");
        // With lineDistance 4.5 and lineInterval 0.75 this is round(4.5 / 0.95) + round(4.5 / 4.5)
        // = 5 + 1 = 6 segments.
        lineObjArrayLength = Mathf.RoundToInt(lineDistance / (lineInterval + 0.2f)) + Mathf.RoundToInt(lineDistance / 4.5f);
        lineObjArray = new LineItem[lineObjArrayLength];
    }

    /// <summary>
    /// 取消该Buff的功能
    /// </summary>
    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        // The helpers exist only if the lazy setup ran, hence the null checks.
        if (lineDirReflexObj != null) GameObject.Destroy(lineDirReflexObj.gameObject);
        if (emptyPointObj != null) GameObject.Destroy(emptyPointObj.gameObject);
        // Clears the shared gate, so a later guide waits for it to be set again.
        BuffListen = false;
        for (int i = 0; i < lineObjArray.Length; i++)
        {
            // A slot stays null if the buff ended before the segments were built.
            if (lineObjArray[i] != null) GameObject.Destroy(lineObjArray[i].LineObj);
        }
        lineObjArray = null;
    }
}
