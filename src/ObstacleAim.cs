using UnityEngine;

public class ObstacleAim : ObstacleBase 
{
    private float m_start;                      //The starting angle of the rocker.
    private float m_end;                        //The ending angle of the rocker.

    public GameObject m_center;                 //The center of the rocker.
    public GameObject m_brick;                  //The head of the rocker.

    public bool m_automaticallyAim = true;      //Whether the rocket start aiming automatically.
    public float m_radius = 1f;                 //The length of the arm of force.
    public float m_aimSpeed = 10f;              //The aimSpeed of the rocker.
    public float m_startAngle = 10f;            //The starting angle of the rocker.
    public float m_endAngle = 50f;              //The ending angle of the rocker.

    public float m_currentAngle;                //The angle of current position of the rocker.

    private bool m_isStop = true;               //Aiming is stop or not.
    private bool m_positive = true;             //Whether the rocker is rotating forward or not.

    private Vector3 m_axial = new Vector3(0, 0, 0);


    public override int GetSubType()
    {
        return 0;
    }

    protected string GetModelNameUnity()
    {
        BoxCollider collider = GetComponentInChildren<BoxCollider>();
        if (collider != null)
        {
            if (collider.gameObject.name.Equals("ObstacleAimcollider1"))
            {
                return "ObsA1";
            }
            else if (collider.gameObject.name.Equals("ObstacleAimcollider2"))
            {
                return "ObsA2";
            }
        }

        return string.Empty;
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }
    // Use this for initialization
    public override void Awake () 
    {
        base.Awake();
        m_IsCanCrushed = false;
        ResetAimToBeginning();
        if (m_automaticallyAim)
        {
            Play();
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (m_isStop)
        {
            return;
        }
        if(m_positive)
        {
            m_currentAngle += Time.deltaTime * m_aimSpeed;
            if (m_currentAngle >= m_end)
            {
                m_positive = false;
            }
        }
        else
        {
            m_currentAngle -= Time.deltaTime * m_aimSpeed;
            if (m_currentAngle <= m_start)
            {
                m_positive = true;
            }
        }
        m_center.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_currentAngle));
    }

    #region 事件相关
    public override void OnCollisionRegister(Collision collision)
    {
    }
    #endregion

    #region 操作相关
	public void Play()
    {
        m_isStop = false;
    }

	public void ResetAimToBeginning()
	{
		if (m_startAngle <= m_endAngle)
		{
		    m_start = m_startAngle;
		    m_end = m_endAngle;
		    m_positive = true;
		}
		else
		{
		    m_start = m_endAngle;
		    m_end = m_startAngle;
		    m_positive = false;
		}
        m_currentAngle = m_startAngle;
        m_brick.transform.position = m_center.transform.TransformPoint(0, m_radius, 0);
        m_center.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_startAngle));
        m_isStop = true;
	}

    public void ResetAimToEnding()
    {
        m_brick.transform.position = m_center.transform.TransformPoint(0, m_radius, 0);
        m_center.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_endAngle));
        m_currentAngle = m_endAngle;
    }

    public Quaternion AxialEuler(Quaternion rotation)
    {
        return rotation * Quaternion.Euler(m_axial);
    }
    #endregion
}
