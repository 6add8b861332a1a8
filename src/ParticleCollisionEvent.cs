/*
 * Re-raises each particle collision on this object as On_RoleDeathByPoisonGas, passing the hit
 * object.
 */
using UnityEngine;

public class ParticleCollisionEvent : MonoBehaviour
{
    void OnParticleCollision(GameObject other)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RoleDeathByPoisonGas, other);
    }

}
