/*
 * On each frame the left mouse button is held, sends a UI-channel move event: left on the screen's
 * left half, right otherwise.
 */
using UnityEngine;

public class DemoInput : MonoBehaviour {

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (Input.mousePosition.x < Screen.width * 0.5f)
            {
                EventDispatcher.Instance.InvokeUI(EventNameList.eBallMoveLeft, null);
            }
            else
            {
                EventDispatcher.Instance.InvokeUI(EventNameList.eBallMoveRight, null);
            }
        }

    }

}
