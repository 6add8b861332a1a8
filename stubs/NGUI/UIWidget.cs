// Stand-in for NGUI: UIWidget (colour, alpha, depth, size, pivot) and UIDrawCall. Nothing is drawn,
// so a widget has no draw call.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { Center, Right }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public UIDrawCall drawCall { get { return null; } }
}

public class UIDrawCall : MonoBehaviour
{
    public int renderQueue = 3000;
}
