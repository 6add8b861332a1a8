// Stand-in for NGUI (modified): UICenterOnChild, on the content below a scroll view, springs the view so
// that one child sits at its centre and tells onCenter (CenterOn(t, false) centres without telling).
// Recenter picks the child nearest the centre, unless IsRecenter was turned off. UICenterOnClick
// centres its own object when it is clicked or selected.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public bool IsRecenter = true;
    public OnCenterCallback onCenter;

    Vector3 mSpringTarget;
    bool mSpringing;

    UIScrollView ScrollView()
    {
        return GetComponentInParent<UIScrollView>();
    }

    // Where the child stands, from the view's centre, along the way the view moves.
    static Vector3 OffsetFromCentre(UIScrollView view, Transform child)
    {
        Transform parent = view.transform.parent;
        Vector3 p = parent != null ? parent.InverseTransformPoint(child.position) : child.position;
        Vector3 offset = p - view.mStartPosition;
        offset.z = 0f;
        if (view.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
        else offset.x = 0f;
        return offset;
    }

    public Transform GetCenterObjOnDraging()
    {
        UIScrollView view = ScrollView();
        if (view == null) return null;
        Transform nearest = null;
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            float distance = OffsetFromCentre(view, child).sqrMagnitude;
            if (distance < best)
            {
                best = distance;
                nearest = child;
            }
        }
        return nearest;
    }

    public void Recenter()
    {
        if (!IsRecenter) return;
        Transform nearest = GetCenterObjOnDraging();
        if (nearest != null) CenterOn(nearest);
    }

    public void CenterOn(Transform target)
    {
        CenterOn(target, true);
    }

    public void CenterOn(Transform target, bool notify)
    {
        UIScrollView view = ScrollView();
        if (view == null || target == null) return;
        mSpringTarget = view.transform.localPosition - OffsetFromCentre(view, target);
        mSpringing = true;
        if (notify && onCenter != null) onCenter(target.gameObject);
    }

    void Update()
    {
        if (!mSpringing) return;
        UIScrollView view = ScrollView();
        if (view == null)
        {
            mSpringing = false;
            return;
        }
        Vector3 left = mSpringTarget - view.transform.localPosition;
        float step = 1f - Mathf.Exp(-springStrength * Time.unscaledDeltaTime);
        if ((left * (1f - step)).magnitude < 0.01f)
        {
            mSpringing = false;
            view.MoveRelative(left);
        }
        else
        {
            view.MoveRelative(left * step);
        }
    }
}

public class UICenterOnClick : MonoBehaviour
{
    public void SelectMe()
    {
        UICenterOnChild center = GetComponentInParent<UICenterOnChild>();
        if (center != null) center.CenterOn(transform);
    }

    void OnClick()
    {
        SelectMe();
    }
}
