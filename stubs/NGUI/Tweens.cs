// Stand-in for NGUI: the tweens the game uses. Each moves one value from `from` to `to` by the factor
// that UITweener gives (0 at the start, 1 at the end).
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}

// Fades the widget or panel on its object, or else the first one below it.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect Rect()
    {
        UIRect rect = GetComponent<UIRect>();
        return rect != null ? rect : GetComponentInChildren<UIRect>();
    }

    protected override void OnUpdate(float factor)
    {
        UIRect rect = Rect();
        if (rect != null) rect.alpha = from * (1f - factor) + to * factor;
    }

    // Fades go from its present alpha to `alpha` over `duration` seconds, adding the tween if needed.
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>();
        if (tween == null) tween = go.AddComponent<TweenAlpha>();
        UIRect rect = tween.Rect();
        tween.from = rect != null ? rect.alpha : 1f;
        tween.to = alpha;
        tween.duration = duration;
        tween.ResetToBeginning(true);
        tween.enabled = true;
        if (duration <= 0f)
        {
            tween.OnUpdate(1f);
            tween.enabled = false;
        }
        return tween;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = Color.Lerp(from, to, factor);
    }
}
