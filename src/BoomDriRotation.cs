/*
 * Turns a player-driven barrel. Start registers for click events, and each one rotates the barrel
 * by rotateSpeed·deltaTime in the set direction, but only for FULL_TYPE launchers. In guide mode,
 * the first turn restores normal time scale and closes the rotate guide, and the guide reopens
 * whenever the barrel comes within a degree of guideAngle. OnEnable resets the angle to zero.
 */
using UnityEngine;
/// <summary>
/// 双向并自动旋转
/// </summary>
public class BoomDriRotation : ZSBoomAbstract, ZS_EVENT_EXECUTE
{
    public float rotateSpeed = 1;
    public RotateDirection direction;
    public bool isGuide = false;
    public float guideAngle = 0;
    private float angle = 0;
    private bool isRotate = false;

    private void Start()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister((int)ZS_EVENTTYPE.GUIZE_CLICK_ACTION, this);
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        int eventID = eventObject.m_eventId;
        switch (eventID)
        {
            case (int)ZS_EVENTTYPE.GUIZE_CLICK_ACTION:
                OnRotate();
                break;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        isRotate = false;
        angle = 0f;
        // Uses the same negated-z form as OnRotate, so a reset matches where later turns start.
        m_barrel.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -angle));
    }

    private void OnRotate()
    {
        if (m_boomType == BoomType.FULL_TYPE)
        {
            if (isGuide && !isRotate)
            {
                if (Time.timeScale != 1f)
                {
                    Time.timeScale = 1f;
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<PlayViewModule> (ViewNames.PLAY_VIEW).CloseCannonRotateGuide();
                }
            }
            if (direction == RotateDirection.Right)
            {
                // The step depends on frame time. For example, rotateSpeed 90 at deltaTime 0.02
                // moves 1.8 degrees per click event.
                angle += rotateSpeed * Time.deltaTime;
            }
            else
            {
                angle -= rotateSpeed * Time.deltaTime;
            }
            isRotate = true;
            m_barrel.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -angle));
            if (isGuide)
            {
                // eulerAngles.z reads 0–360, so guideAngle must be given in that range; guideAngle
                // 30 matches z from 29 to 31.
                if (Mathf.Abs(m_barrel.transform.rotation.eulerAngles.z - guideAngle) <= 1)
                {
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).OpenCannonRotateGuide(this, 1);
                }
            }
       
            
        }

    }
    protected override void RegisterOnTrigger(Collision collision)
    {
        base.RegisterOnTrigger(collision);
        
    }
    public override float GetCurrentAngle()
    {
        // Returns the barrel's real z angle in 0–360, not the accumulated angle field.
        return m_barrel.transform.rotation.eulerAngles.z;
    }

    public override void BoomPerformance()
    {

    }

    public override void ResetData()
    {


    }

    public override void SetCurrentAngle(float angle)
    {

    }

    public override string GetModelName()
    {
        return "BoomDriRotation";
    }

    public override void StopPlay()
    {
    }
}
