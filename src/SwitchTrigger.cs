/*
 * Switch obstacle that flips between ON and OFF each time it is collided with. The SwitchState
 * setter does all the work: it swaps the texture, toggles looping tweens, plays other tweens
 * forward or back, and for timed switches starts a countdown while the state differs from
 * startState. When the countdown ends, the state flips back through the same setter, which stops
 * the timer. Init applies startState on a fresh spawn or reapplies the current state on respawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchTrigger : ObstacleBase
{

    private BoomOnTriggerController collisionRegister = null;

    [SerializeField] MeshRenderer mesh;

    [SerializeField] public int id;

    [SerializeField] ZSBoomAbstract safeCannon;
    [SerializeField] public float time;
    [SerializeField] public SwitchType switchType;
    [SerializeField] public SwitchState startState;

    [HideInInspector]
    public string[] tweenTriggerGroups;


    public List<GameObject> listTweenGameObject = new List<GameObject>();
    [HideInInspector]
    public List<UITweener> listTween = new List<UITweener>();

    private SwitchState switchState;

    public SwitchState SwitchState
    {
        get { return switchState; }
        set
        {
            switchState = value;
            if (switchState == SwitchState.ON)
            {
                mesh.material.mainTexture = LoadController.Load<Texture>("GameTexture/Theme/Switch_On");
                for (int i = 0; i < listTween.Count; i++)
                {
                    // Loop and PingPong tweens have no end, so they are switched on or off;
                    // one-shot tweens play toward their ON or OFF end instead.
                    if (listTween[i].style == UITweener.Style.Loop || listTween[i].style == UITweener.Style.PingPong)
                    {
                        listTween[i].enabled = true;
                    }
                    else
                    {
                        listTween[i].PlayForward();
                    }
                }

            }
            else
            {
                mesh.material.mainTexture = LoadController.Load<Texture>("GameTexture/Theme/Switch_Off");
                for (int i = 0; i < listTween.Count; i++)
                {
                    if (listTween[i].style == UITweener.Style.Loop || listTween[i].style == UITweener.Style.PingPong)
                    {
                        listTween[i].enabled = false;
                    }
                    else
                    {
                        listTween[i].PlayReverse();
                    }
                }
            }

            // Entering a state other than startState starts the countdown, and returning to
            // startState stops the running one.
            if (switchType == SwitchType.Time)
            {
                SwitchTime(switchState != startState);
            }
        }
    }


    public override void OnEnable()
    {
        base.OnEnable();
    }

    public void Init(bool isRespawn)
    {

        if (isRespawn)
        {
            // Reassigning the current value reloads the texture, replays the tweens and restarts
            // the timer when the state is off its start value.
            SwitchState = switchState;
        }
        else
        {
            for (int i = 0; i < listTween.Count; i++)
            {
                // Rewinds every tween before the start state is applied, so one-shot tweens play
                // from their first frame.
                listTween[i].ResetToBeginning(false);
            }
            SwitchState = startState;
        }
    }

    private Coroutine timeCoroutine;

    private void SwitchTime(bool isTime)
    {
        if (isTime)
        {
            timeCoroutine = StartCoroutine(YiledStartTime(time));
        }
        else
        {
            if (null != timeCoroutine)
            {
                StopCoroutine(timeCoroutine);
            }
        }
    }

    float switchTimeCount;

    /// <summary>
    /// Counts in whole seconds: a time of 2.5 goes 2.5, 1.5, 0.5, -0.5, waiting three seconds, so
    /// fractional times round up before the flip.
    /// </summary>
    private IEnumerator YiledStartTime(float time)
    {
        switchTimeCount = time;
        while (switchTimeCount > 0)
        {
            yield return new WaitForSeconds(1 * 1F);
            switchTimeCount--;
        }

        if (switchTimeCount <= 0)
        {
            ChangeSwitchState();
        }
    }


    private void ChangeSwitchState()
    {
        if (SwitchState == SwitchState.OFF)
        {
            SwitchState = SwitchState.ON;
        }
        else
        {
            SwitchState = SwitchState.OFF;
        }
    }

    /// <summary>
    /// Static and shared by every switch: it becomes true on the first collision with any switch
    /// and is not reset in this class.
    /// </summary>
    public static bool isTrigger = false;

    /// <summary>
    /// 碰撞触发
    /// </summary>
    /// <param name="collision"></param>
    public override void OnCollisionRegister(Collision collision)
    {
        if (!isTrigger)
        {
            isTrigger = true;
        }

        ChangeSwitchState();
        // Sends the linked safeCannon to On_RoleTriggerSwitch listeners after the state has
        // already flipped.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RoleTriggerSwitch, safeCannon);
    }
    public override string GetModelName()
    {
        return "SwitchTrigger";
    }

    public override int GetSubType()
    {
        return (int)ObstacleType.SwitchTrigger;
    }

}
