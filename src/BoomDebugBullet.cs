/*
 * Moves the debug ball along its local up axis at 20 units per second. It reports false to the
 * Init callback when it touches a wall or edge, and true when it enters the trigger of another
 * launcher that isn't already handling a trigger, storing that launcher in acceptCB.
 */
using UnityEngine;

/// <summary>
/// 发射器debug小球碰撞
/// </summary>
public class BoomDebugBullet : MonoBehaviour {

	public ZSBoomAbstract acceptCB;
	System.Action<bool, float> myAction;

	private ZSBoomAbstract myCannon;

	void OnCollisionEnter(Collision collision)
	{
		bool _suss = false;

		ZSBoomAbstract _cannon = collision.gameObject.GetComponentInParent<ZSBoomAbstract>();
		// 碰撞墙体
		if (collision.gameObject.GetComponentInParent<ObstacleWall>() || collision.gameObject.GetComponentInParent<EdgeController>())
		{
			myAction(false, Time.time);
		}
	}
	void OnTriggerEnter(Collider collider)
	{
		ZSBoomAbstract _cannon= collider.gameObject.GetComponentInParent<ZSBoomAbstract>();
		// 触碰其他发射器
		if (_cannon != null && _cannon != myCannon && !_cannon.m_isOnTriggerProcess)
		{

			acceptCB = _cannon;
			myAction(true, Time.time);
		}
	}
	
	void Update()
	{
		transform.Translate(0, 20 * Time.deltaTime, 0, Space.Self);
	}

	/// <summary>
	/// Must run before any contact, because myAction is invoked without a null check.
	/// </summary>
	public void Init(System.Action<bool,float> action, ZSBoomAbstract cannon)
	{
		myCannon = cannon;
		myAction = action;
	}
}
