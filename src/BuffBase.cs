using UnityEngine;

public abstract class BuffBase
{
    /// <summary>
    /// 道具的类型
    /// </summary>
    public BuffType buffType;

    /// <summary>
    /// 道具的模型ID
    /// </summary>
    public PropObstacleType propType;

    /// <summary>
    /// 道具的概率     
    /// </summary>
    public float propProbability;

    /// <summary>
    /// 道具的buff总时间
    /// </summary>
    public float buffTime;

    /// <summary>
    /// 道具的buff最大时间
    /// </summary>
    public float max_BuffTime;

    /// <summary>
    /// 道具的buff图标
    /// </summary>
    public string buffIcon;

    /// <summary>
    /// 道具的buff图标背景
    /// </summary>
    public string buffIcon_bg;

    //====================用于相关的Buff道具功能操作 不能为双倍积分或双倍奖励效果=================================

    /// <summary>
    /// 是否广播Buff取消事件
    /// </summary>
    public bool isSendBuffEvent = true;

    //========================================================================================

    /// <summary>
    /// 初始化基类
    /// </summary>
    public virtual void Initialization(float mAdditionalTime)
    {
        RegisterBuff();
    }

    public virtual void OnUpdateBuff()
    {
        buffTime -= Time.deltaTime;
        if (buffTime <= 0 && isSendBuffEvent)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, buffType);
        }
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    public virtual void RefreshTime()
    {
        buffTime = max_BuffTime;
    }

    /// <summary>
    /// 注册该Buff的功能
    /// </summary>
    protected virtual void RegisterBuff()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshBuffTime, this);
    }

    /// <summary>
    /// 取消该Buff的功能
    /// </summary>
    protected virtual void CancellationBuff()
    {
    }

    /// <summary>
    /// 销毁当前Buff
    /// </summary>
    public virtual void DestroyLocal()
    {
        CancellationBuff();
    }
}
