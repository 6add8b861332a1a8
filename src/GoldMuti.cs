/*
 * Keeps the playback speed of every Animator under this object matched to the global
 * ZSController.speedMultiply. Awake caches the child animators once and subscribes to the
 * speed-refresh event. OnEnable reapplies the multiplier. The event handler reapplies it only
 * while the object is active, so OnEnable covers any refresh missed while hidden. OnDestroy
 * unsubscribes.
 */
using UnityEngine;

public class GoldMuti : MonoBehaviour,IEventObject {

    Animator[] m_animators;

    private void Awake()
    {
        m_animators = GetComponentsInChildren<Animator>();
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_Refresh_SpeedSlow, this);
    }

    public void OnTriggerEvent(object mValue)
    {
        var entityData = mValue as ZS_EVENTDATA;
        switch (entityData.m_eventId)
        {
            case (int)EventNameList.On_Refresh_SpeedSlow:
                On_Refresh_SpeedSlow(entityData.m_eventObject);
                break;
        }
    }

    private void OnDestroy()
    {
        EventRegistrar.Builder.RemoveObject(EventNameList.On_Refresh_SpeedSlow, this);
    }

    private void OnEnable()
    {
        for (int i = 0; i < m_animators.Length; i++)
        {
            m_animators[i].speed = ZSController.speedMultiply;
        }
    }

    private void On_Refresh_SpeedSlow(object mValue)
    {
        bool isSlow = (bool)mValue;
        if (gameObject.activeSelf)
        {
            for (int i = 0; i < m_animators.Length; i++)
            {
                m_animators[i].speed = ZSController.speedMultiply;
            }
        }
    }
}
