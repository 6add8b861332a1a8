// Stand-in for NGUI: EventDelegate, a callback kept in the lists of buttons, toggles and tweens.
// It holds either a delegate or a script and the name of one of its methods (a button wired in a layout).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    // Runs the callback; a method named on a script is called by reflection, with no arguments.
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            EngineLoop.CallMethod(mTarget, mMethodName, null, false);
            return true;
        }
        return false;
    }

    // Runs each entry in order; a callback may change the list while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }
}
