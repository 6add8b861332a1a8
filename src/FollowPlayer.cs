/*
 * Moves this object to each position sent with the player-point trigger event.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour 
{
    private void Awake()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshPlayerPoint, e_RefreshPlayerPoint);
    }

    private void e_RefreshPlayerPoint(object mValue)
    {
        // Unboxing throws InvalidCastException unless the payload is a boxed Vector3.
        var pos = (Vector3)mValue;
        transform.position = pos;
    }

    private void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshPlayerPoint, e_RefreshPlayerPoint);
    }
}
