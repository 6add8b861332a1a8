// Stand-in for NGUI: UIButtonColor (its state) and UIButton. A click runs onClick while the button is
// enabled; a button is enabled while its script and its collider are. Each state may name the sprite
// that the button's own UISprite shows in it.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Disabled }

    protected State mState = State.Normal;

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal) ShowSprite(value);
        }
    }

    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && (col == null || col.enabled);
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        ShowSprite(state == State.Disabled ? disabledSprite : mNormalSprite);
    }

    void ShowSprite(string name)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteName = name;
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
