/*
 * Gives the object a vertical hop each time the right-jump trigger event fires, by launching it
 * upward and slowing it steadily in Update.
 */
using UnityEngine;

public class DemoCubeR : MonoBehaviour
{
    public float Acc = 1f;
    public float MaxSpeed = 3f;
    private float currentSpeed;
    private bool IfJump;

    private void OnEnable()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.eBallJumpRight, Jump);

    }

    private void OnDisable()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.eBallJumpRight, Jump);
    }

    private void Update()
    {
        // Speed starts at MaxSpeed and drops by Acc per second, so at the defaults 1 and 3 a hop
        // lasts six seconds and peaks 4.5 units up before y snaps to 0.
        if (IfJump)
        {
            var pos = transform.position;
            currentSpeed -= Acc * Time.deltaTime;
            if (currentSpeed <= -MaxSpeed)
            {
                pos.y = 0;
                IfJump = false;
            }
            else
            {
                pos.y += currentSpeed * Time.deltaTime;
            }

            transform.position = pos;
        }

    }



    private void Jump(object obj)
    {
        IfJump = true;
        currentSpeed = MaxSpeed;
    }


}
