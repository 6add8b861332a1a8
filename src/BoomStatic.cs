/// <summary>
/// 静态发射器
/// </summary>
public class BoomStatic : ZSBoomAbstract
{
	/// <summary>
	/// Fixed barrel angle in degrees. SetCurrentAngle changes it, but the barrel only turns on the
	/// next play, stop or reset.
	/// </summary>
	public float m_angle = 45;
	
	/// <summary>
	/// Play and stop both just re-apply the angle, because this launcher never moves.
	/// </summary>
	public override void BoomPerformance()
    {
        ResetData();
    }

    public override void StopPlay()
    {
        ResetData();
    }

	public override void ResetData()
	{
		// Without a barrel the call does nothing.
		if(m_barrel!=null)
		{
			m_barrel.transform.rotation = AxialEuler(UnityEngine.Quaternion.Euler(0, 0, -m_angle));
		}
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
    protected string GetModelNameUnity()
    {
        // Only the mesh named paotong001 is recognised; otherwise an empty string is returned.
        UnityEngine.SkinnedMeshRenderer meshRenderer = GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>();
        if (meshRenderer != null)
        {
            if (meshRenderer.sharedMesh.name.Equals("paotong001"))
            {
                return "BoomStatic";
            }
        }
        return string.Empty;
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }
}
