/*
 * Detects the reflecting obstacle above the character and, once the character is close enough,
 * snaps it onto the hit point and hands a bounced travel direction to PlayerController.
 * SetReflexObj is the repeated entry point. While no obstacle is held, it raycasts along the
 * character's up axis and records the hit in two helper transforms created in Start. Once an
 * obstacle is held, it defers to CheckReflex, which fires at most once until ClearReflexInfo
 * releases the obstacle. GetLeftDis reads the same hit point, and the static isReflexListen gates
 * both methods.
 */
using UnityEngine;
using UnityEngine.UI;
using KEngine;

/// <summary>
/// 反射，提供两个功能
/// 1、计算当前反射平面与人物下方的碰撞点
/// 2、赋予当前实际反射平面一个局部坐标系
/// </summary>
public class ReflexController : MonoBehaviour
{
    private RaycastHit hitPoint;//射线检测

    public Transform emptyPointObj;//真实碰撞点

    public Transform dirReflexObj;//实际反射平面

    private ObstacleReflex LastReflexScript;//当前碰撞反射板

    //记录当前与人物碰撞的反射板
    private ObstacleReflex reflexScript;

    //是否有反射
    private bool isReflex = false;

    public static bool isReflexListen { get; set; }

    private Transform lastPointTran;

    private void Start()
    {
        // Start replaces any Inspector-assigned transforms with new root objects. They are not
        // children of this object, so OnDestroy must remove them explicitly.
        emptyPointObj = new GameObject("emptyPointObj").transform;
        dirReflexObj = new GameObject("lineDirReflexObj").transform;
        isReflexListen = true;
        lastPointTran = this.transform;
    }
    public void mUpdate()
    {
    }
    //清空碰撞事件，射线
    public void ClearReflexInfo()
    {
        reflexScript = null;
    }

    //指定反射板
    public void SetReflexObj(Transform startPoint = null)
    {
        if (PlayerController.instance.m_playerType == PlayerType.Stop || PlayerController.instance.m_playerType == PlayerType.DEATH)
            return;
        if (!isReflexListen)
            return;

        // A held obstacle skips the raycast. After CheckReflex fires, isReflex is false, so later
        // calls do nothing until ClearReflexInfo nulls this field.
        if (reflexScript != null)
        {
            CheckReflex();
            return;
        }

        var from = lastPointTran.position;
        if (Physics.Raycast(from, this.transform.up, out hitPoint, 100f))
        {
            // Searches the hit collider and its parents, so a child collider of the obstacle
            // counts. A hit on anything else leaves this null, and the next call raycasts again.
            reflexScript = hitPoint.transform.GetComponentInParent<ObstacleReflex>();
            if (reflexScript != null)
            {
                emptyPointObj.position = hitPoint.point;
                // Pointing the helper's right axis along the surface normal gives the hit point a
                // local frame that faces out of the surface.
                emptyPointObj.right = hitPoint.normal;
                dirReflexObj.position = hitPoint.point;
                isReflex = true;
            }
            else
            {
                isReflex = false;
            }
        }
        else
        {
            isReflex = false;
        }
    }

    /// <summary>
    /// 每帧感知是否达到指定条件并返回给真实的碰撞点
    /// </summary>
    private void CheckReflex()
    {
        if (isReflex && (PlayerController.instance.m_playerType != PlayerType.Stop && PlayerController.instance.m_playerType != PlayerType.DEATH))
        {
            //计算人物区碰撞板距离
            float dis = Vector3.Distance(this.transform.position, emptyPointObj.transform.position);
            // Example: a gap of 0.3 fires, while a gap of 0.4 waits for a later call.
            if (dis <= 0.35f)//计算碰撞点与人物距离小于某个值表示达到发射条件
            {
                isReflex = false;

                //当达到反射条件时作用于人物
                this.transform.position = (emptyPointObj.transform.position + this.transform.up * -0.23f);//替换碰撞点，使运动停留在反射平面上
                // The reflected direction must be written into dirReflexObj before
                // PlayerController receives that transform.
                CaculateReflexVector3();
                PlayerController.instance.SetCurrentReflex(reflexScript, dirReflexObj);
            }
        }
    }

    public float GetLeftDis()
    {
        float dis = Vector3.Distance(this.transform.position, emptyPointObj.transform.position);
        // Gaps in [0.5, 1) are halved, so 0.8 returns 0.4, while 1.2 and 0.3 come back unchanged.
        // With no active reflection, the method returns 2.
        if (dis < 1 && dis >= 0.5f)
        {
            dis *= 0.5f;
        }
        return (isReflex && isReflexListen) ? dis : 2;
    }

    private void OnDestroy()
    {
        if (emptyPointObj != null)
            NGUITools.DestroyImmediate(emptyPointObj.gameObject);
        if (dirReflexObj != null)
            NGUITools.DestroyImmediate(dirReflexObj.gameObject);
    }

    /// <summary>
    /// 计算反射向量
    /// </summary>
    private void CaculateReflexVector3()
    {
        Vector3 direction = Vector3.zero;
        float px = emptyPointObj.position.x;
        float py = emptyPointObj.position.y;

        float cx = reflexScript.transform.position.x;
        float cy = reflexScript.transform.position.y;

        // Angle between the obstacle's local left axis and the direction from its centre to the
        // hit point. Within 45 degrees the left face was hit, beyond 135 the right face, and
        // otherwise the top or bottom, chosen by comparing heights.
        var angle = Vector3.Angle(-reflexScript.transform.right, Vector3.Normalize(emptyPointObj.position - reflexScript.transform.position));

        if (angle <= 45)
        {
            direction = -reflexScript.transform.right;
        }
        else if (angle >= 135)
        {
            direction = reflexScript.transform.right;
        }
        else
        {
            if (emptyPointObj.position.y > reflexScript.transform.position.y)
                direction = reflexScript.transform.up;
            else
                direction = -reflexScript.transform.up;
        }

        // Mirrors the travel direction about the chosen face normal. Moving up (0,1,0) into a
        // bottom face with normal (0,-1,0) gives (0,-1,0).
        Vector3 reflexRay = Vector3.Reflect(this.transform.up, direction);
        dirReflexObj.up = reflexRay;
    }
}
