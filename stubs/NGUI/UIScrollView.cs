// Stand-in for NGUI (modified): UIScrollView moves its own object to scroll its content and tells its
// listeners (onMoveing each time it moves). Nothing is clipped: the view's centre is where the object
// stood when it woke, and ResetPosition puts it back there. UIDragScrollView marks what drags it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public enum Movement { Horizontal, Vertical }
    public enum DragEffect { None, MomentumAndSpring }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool iOSDragEmulation = true;
    public float momentumAmount = 35f;

    public OnDragNotification onDragStarted;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onMoveing;

    internal Vector3 mStartPosition;
    bool mPressed;

    void Awake()
    {
        mStartPosition = transform.localPosition;
    }

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    // The widgets below the view, in its own space.
    public Bounds bounds
    {
        get
        {
            UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
            if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
            Bounds b = new Bounds(transform.InverseTransformPoint(widgets[0].transform.position), Vector3.zero);
            foreach (UIWidget w in widgets)
            {
                Vector3 centre = transform.InverseTransformPoint(w.transform.position);
                b.Encapsulate(new Bounds(centre, new Vector3(w.width, w.height, 0f)));
            }
            return b;
        }
    }

    // Moves by a world-space offset.
    public void MoveAbsolute(Vector3 absolute)
    {
        MoveRelative(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero));
    }

    internal void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (onMoveing != null) onMoveing();
    }

    public void Press(bool pressed)
    {
        if (pressed && !mPressed && onDragStarted != null) onDragStarted();
        mPressed = pressed;
    }

    public void ResetPosition()
    {
        MoveRelative(mStartPosition - transform.localPosition);
    }
}

public class UIDragScrollView : MonoBehaviour
{
}
