// Stand-in for NGUI: UIToggle. A click flips it; a change runs onChange. Toggles that share a non-zero
// group are radio buttons: checking one unchecks the others, and a checked one stays checked when
// clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in EngineLoop.AllLive<UIToggle>())
                    if (other != this && other.group == group) other.value = false;
            }
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (!enabled) return;
        if (group != 0 && mValue) return;
        value = !mValue;
    }
}
