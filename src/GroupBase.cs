/*
 * Group element that turns its tween components into JSON for the position, rotation and scale
 * slots. Each GetXData method copies the matching TweenPosition, TweenRotation or TweenScale on
 * this same GameObject into a new ElementData. Each WriteX override serializes that record, or
 * returns an empty string when the tween is absent.
 */
using UnityEngine;

public class GroupBase : ElementObject
{

    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.Group;
    }

    public override int GetSubType()
    {
        int type = 0;
        return type;
    }

    /// <summary>
    /// 得到旋转脚本数据
    /// </summary>
    /// <returns></returns>
    public ElementData GetRotateData()
    {
        // Stays null when no TweenRotation is attached; WriteRotation tests for null instead of
        // receiving an empty record.
        ElementData ped = null;
        TweenRotation m_TweenRotation = this.GetComponent<TweenRotation>();
        if (m_TweenRotation != null)
        {
            ped = new ElementData();
            ped.from = m_TweenRotation.from;
            ped.to = m_TweenRotation.to;
            ped.delay = m_TweenRotation.delay;
            // The tween's duration is stored under ElementData's time field.
            ped.time = m_TweenRotation.duration;
            ped.curve = m_TweenRotation.animationCurve;
            ped.style = m_TweenRotation.style;
            ped.GroupIndex = m_TweenRotation.triggerGroup;
        }
        return ped;
    }

    /// <summary>
    /// 得到位置移动脚本数据
    /// </summary>
    /// <returns></returns>
    public ElementData GetMobileData()
    {
        ElementData ped = null;
        TweenPosition m_TweenPosition = this.GetComponent<TweenPosition>();
        if (m_TweenPosition != null)
        {
            ped = new ElementData();
            ped.from = m_TweenPosition.from;
            ped.to = m_TweenPosition.to;
            ped.delay = m_TweenPosition.delay;
            ped.time = m_TweenPosition.duration;
            ped.curve = m_TweenPosition.animationCurve;
            ped.style = m_TweenPosition.style;
            ped.GroupIndex = m_TweenPosition.triggerGroup;
        }
        return ped;
    }

    /// <summary>
    /// 得到缩放脚本数据
    /// </summary>
    /// <returns></returns>
    public ElementData GetScaleData()
    {
        ElementData ped = null;
        TweenScale m_TweenScale = this.GetComponent<TweenScale>();
        if (m_TweenScale != null)
        {
            ped = new ElementData();
            ped.from = m_TweenScale.from;
            ped.to = m_TweenScale.to;
            ped.delay = m_TweenScale.delay;
            ped.time = m_TweenScale.duration;
            ped.curve = m_TweenScale.animationCurve;
            ped.style = m_TweenScale.style;
            ped.GroupIndex = m_TweenScale.triggerGroup;
        }
        return ped;
    }

    public override string WritePosition()
    {
        // Only a TweenPosition fills the position slot, so a group without one writes string.Empty
        // rather than a JSON object.
        ElementData m_data = GetMobileData();
        if (m_data != null)
        {
            // JsonUtility.ToJson writes only fields Unity can serialize, so an ElementData field
            // that is not public or marked serializable is left out of the output.
            return JsonUtility.ToJson(m_data);
        }
        return string.Empty;
    }
    public override string WriteRotation()
    {
        ElementData m_data = GetRotateData();
        if (m_data != null)
        {
            return JsonUtility.ToJson(m_data);
        }
        return string.Empty;
    }
    public override string WriteScale()
    {
        // Same pattern for scale: null data from GetScaleData becomes string.Empty.
        ElementData m_data = GetScaleData();
        if (m_data != null)
        {
            return JsonUtility.ToJson(m_data);
        }
        return string.Empty;
    }
}
