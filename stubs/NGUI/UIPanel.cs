// Stand-in for NGUI (modified): UIPanel holds its depth, alpha and render queue. OriginalDepth is the
// depth the panel was made with, kept when first asked for, before the view system raises the depth.
using UnityEngine;

public class UIPanel : UIRect
{
    public int startingRenderQueue = 3000;

    float mAlpha = 1f;
    int mDepth;
    int mOriginalDepth;
    bool mOriginalKept;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int OriginalDepth
    {
        get
        {
            if (!mOriginalKept)
            {
                mOriginalKept = true;
                mOriginalDepth = mDepth;
            }
            return mOriginalDepth;
        }
    }

    // Nothing is clipped here, so no bounds ever need pulling back inside.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        return Vector3.zero;
    }
}
