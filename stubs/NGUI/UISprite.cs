// Stand-in for NGUI: UIBasicSprite, UISprite, UIAtlas and UISpriteData. The atlas art is missing, so
// a sprite's data is the name and size that the sprite itself holds.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    public UISpriteData GetAtlasSprite()
    {
        UISpriteData data = new UISpriteData();
        data.name = spriteName;
        data.width = width;
        data.height = height;
        return data;
    }
}

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
}
