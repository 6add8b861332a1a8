/*
 * Counts shots against a cap. m_boomNum starts at 1 and RefreshFinishTime adds one, so IsSend
 * turns false after 199 finishes. Enter and finish times are recorded, and IsHaveStartTime is a
 * flag that callers set.
 */
using System;

/// <summary>
/// 发射计数，不超上限
/// </summary>
public class BoomTimeInterTool
{
    private bool m_isStart = false;
    private int m_boomNum = 1;
    private DateTime m_EnterTime = DateTime.MinValue;
    private DateTime m_finishTime = DateTime.MinValue;
    public bool IsHaveStartTime {
        get {
            return m_isStart;
        }
        set {
            m_isStart = value;
        }
    }

    /// <summary>
    /// 是否达到数量上限
    /// </summary>
    /// <returns></returns>
    public bool IsSend()
    {
        if (m_boomNum >= 200)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 记录开始时间
    /// </summary>
    public void RefreshEnterTime()
    {
        m_EnterTime = DateTime.Now;
    }
    /// <summary>
    /// 记录结束时间
    /// </summary>
    public void RefreshFinishTime()
    {
        m_finishTime = DateTime.Now;
        TimeSpan ts = m_finishTime - m_EnterTime;
        // A finish time earlier than the enter time, such as after a clock change, is clamped to
        // zero.
        if (m_finishTime < m_EnterTime)
        {
            ts = TimeSpan.Zero;
        }
        // Milliseconds is only the 0–999 part of the span, not its total length.
        int getTimeSSS = ts.Milliseconds;

        m_boomNum++;
    }

}
