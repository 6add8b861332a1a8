/*
 * Spawns a label prefab under a UI parent and keeps it over a 3D target. Builder attaches the
 * script, stores the data and places the label at once. Each frame Update then projects the
 * target's world position into the 2D UI camera. The object destroys itself after m_showTime
 * seconds, or as soon as the target is null or destroyed. WaftingScoreData only bundles the target
 * with its text.
 */
using UnityEngine;

public class WaftingScoreScript : MonoBehaviour
{
    public WaftingScoreData m_data;
    public Transform m_parent;
    public float m_showTime = 3f;
    public static WaftingScoreScript Builder(Transform parent, WaftingScoreData data)
    {
        var gameObject = Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIWaftingScoreLabel"));
        var script = gameObject.AddComponent<WaftingScoreScript>();
        script.m_parent = parent;
        script.m_data = data;
        script.transform.parent = parent;
        script.transform.localScale = Vector3.one;
        // Places the label before its first Update, so it does not show for a frame at the
        // prefab's own position.
        script.RefreshPosition();

        return script;
    }

    private void Start()
    {
        // Start runs after Builder has set m_showTime's owner, so the timed destroy counts from
        // the label's first frame.
        DestroyLocal(m_showTime);
    }
    private void Update()
    {
        RefreshPosition();    
    }

    /// <summary>
    /// Projects a 3D world point to screen pixels through the main camera, then back into the 2D
    /// camera's world space; z is forced to 0 to keep the label on the UI plane.
    /// </summary>
    public static Vector3 PositionBy3DWorldPosition(Camera mainCamera, Camera camera2D, Vector3 position)
    {
        var screenPos = mainCamera.WorldToScreenPoint(position);
        //2D Camera里的位置
        var vec2 = camera2D.ScreenToWorldPoint(screenPos);
        return new Vector3(vec2.x, vec2.y, 0);
    }
    private void RefreshPosition()
    {
        if (m_data == null)
            return;
        if (m_data.m_target != null)
        {
            transform.position = PositionBy3DWorldPosition(ModuleManager.GetGameController.GetCameraController.m_camera, UICamera.mainCamera, m_data.m_target.transform.position);
        }
        else
        {
            // Unity's null check is also true for a destroyed target, so the label disappears
            // together with its target.
            DestroyLocal();
        }
    }
    public void DestroyLocal(float time = 0)
    {
        Destroy(gameObject, time);
    }
}


public class WaftingScoreData
{
    public GameObject m_target;
    public string m_text;
    public WaftingScoreData(GameObject target, string text)
    {
        m_target = target;
        m_text = text;
    }
}
