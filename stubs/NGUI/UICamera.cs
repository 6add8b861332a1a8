// Stand-in for NGUI: UICamera, which takes the player's clicks to the UI. DispatchClick(go) is the click
// of the host's `click` command and of the tests: it reaches go when go is active, its collider is
// enabled, and a UICamera is enabled (or there is no UICamera at all); then go's scripts
// get the OnClick message (UIEventListener, UIButton, UIToggle, the game's own). The clicked object is
// hoveredObject while its handlers run and stays selectedObject after.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    public static GameObject selectedObject;
    public static int dragCount;

    // The camera of the first enabled UICamera.
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera ui in EngineLoop.AllLive<UICamera>())
            {
                Camera cam = ui.GetComponent<Camera>();
                if (ui.isActiveAndEnabled && cam != null) return cam;
            }
            return null;
        }
    }

    static bool Listening()
    {
        bool any = false;
        foreach (UICamera ui in EngineLoop.AllLive<UICamera>())
        {
            any = true;
            if (ui.isActiveAndEnabled) return true;
        }
        return !any;
    }

    public static void DispatchClick(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        Collider col = go.GetComponent<Collider>();
        if (col == null || !col.enabled || !Listening()) return;
        hoveredObject = go;
        selectedObject = go;
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        hoveredObject = null;
    }
}
