/*
 * Measures the average frame rate over one sampling window and then destroys itself. The first
 * instance to run Start survives scene loads, and any later one destroys its whole GameObject.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    float timePassed;
    /// <summary>
    /// 帧数计算间隔时间（采样时长）
    /// </summary>
    public float fpsMeasuringDelta = 5;
    private int m_FrameCount;
    private float m_FPS;
    private bool isStart;

    public static bool isCompleted;
    void Start()
    {
        if (Instacne==null)
        {
            Instacne = this;
            GameObject.DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }

    }

    void Update()
    {
        // Nothing is counted until StartFPS is called, and frames with zero deltaTime are skipped.
        if(isStart == false)return;

        if (Time.deltaTime != 0)
        {
            m_FrameCount += 1;
            timePassed += Time.deltaTime;
            if (timePassed > fpsMeasuringDelta)
            {
                // With the default 5-second window, 301 frames over 5.02 seconds gives about 60;
                // the window closes on the first frame past the limit.
                m_FPS = m_FrameCount / timePassed;
                timePassed = 0f;
                m_FrameCount = 0;
                OnComplete();
            }
        }
    }

    public FPS StartFPS()
    {
        m_FrameCount = 0;
        timePassed = 0f;
        isStart = true;
        return this;
    }

    void OnComplete()
    {
        isCompleted = true;
        isStart = false;
        Destroy(gameObject);
    }

    public static FPS CreateFPS()
    {
        GameObject go = new GameObject("FPS");
        var _fps = go.AddComponent<FPS>();
        return _fps;
    }
    public static FPS Instacne;

}
