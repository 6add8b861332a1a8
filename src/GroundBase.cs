/*
 * Abstract base for background elements that routes physics callbacks from the object's own
 * collider into overridable handlers.
 */
using UnityEngine;

/// <summary>
/// 环境元素基类
/// </summary>
public abstract class GroundBase : ElementObject 
{
	protected BoomOnTriggerController m_collisionRegister;

    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.BackGround;
    }

    public override int GetSubType()
    {
        return 0;
    }

	#region 属性
	public abstract void OnCollisionRegister(Collision collision);
	#endregion

	protected virtual void  m_callBackCollider(Collider collider)
	{
		
	}

	protected virtual void Start()
	{
		Collider collider = gameObject.GetComponent<Collider>();
		// An object without a Collider gets no BoomOnTriggerController, so m_collisionRegister
		// stays null and neither callback is wired.
		if (collider)
		{
			m_collisionRegister = BoomOnTriggerController.Instance(collider.gameObject );
			m_collisionRegister.CollisionEnterBack = OnCollisionRegister;
			m_collisionRegister.TriggerEnterBack = m_callBackCollider;
		}
	}
}
