/*
 * A fixed-angle launcher that fires by itself. When its collider callback runs, it sends a
 * water-state-off event and then, unless the game data's IsSpring flag is set, waits and sends a
 * player EMISSION action. Play, stop and reset only re-apply m_angle to the barrel. The model name
 * comes from the paotong03 mesh.
 */
using UnityEngine;
/// <summary>
/// 静态自动发射器
/// </summary>
public class BoomStaticAutoLaunch : ZSBoomAbstract
{
	public float m_angle = 45;
	/// <summary>
	/// Delay in seconds between the collider callback and the emission event.
	/// </summary>
	public float m_timeEmission = 0.2f;
	
	public override void BoomPerformance()
    {
        ResetData();
    }

	public override float GetCurrentAngle()
    {
        return m_angle;
    }

    public override void SetCurrentAngle(float angle)
    {
		m_angle = angle;
    }

	protected override void RegisterOnTrigger(UnityEngine.Collision collision)
    {
        base.RegisterOnTrigger(collision);
    }

	/// 碰撞时的回调
	protected override void m_callBackCollider( Collider collider ) {
		base.m_callBackCollider( collider );
		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENTTYPE.BOARD_WATER_STATE, (object)false));
		if (!ModuleManager.GetGameDataModule().IsSpring)
        {
            StartCoroutine(WaitEmission());
        }
	}
	
    System.Collections.IEnumerator WaitEmission()
    {
        MapElement parentMap = this.GetComponentInParent<MapElement>();
        // This one map uses a fixed 0.25 s delay in place of m_timeEmission.
        if (parentMap.name.Equals("1_map6002"))
        {
            yield return new WaitForSeconds(0.25f);
        }
        else
        {
            yield return new WaitForSeconds(m_timeEmission);
        }
       // IsSpring is checked again after the wait, so a flag set during the delay cancels the
       // emission.
       if (!ModuleManager.GetGameDataModule().IsSpring)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENTTYPE.PLAYER_ACTION_UPDATE, PlayerType.EMISSION));
        }
    }

	public override void StopPlay()
    {
        ResetData();
    }

	public override void ResetData()
	{
        m_barrel.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_angle));  //调整炮口角度
    }

    public override string GetModelName()
	{
        SkinnedMeshRenderer meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        if (meshRenderer != null)
        {
            if (meshRenderer.sharedMesh.name.Equals("paotong03"))
            {
                return "BoomStaticAutoLaunch";
            }
        }
        return string.Empty;
    }
}
