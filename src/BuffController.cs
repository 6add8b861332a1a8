/*
 * Keeps the list of active buffs on the player object. It creates a buff from a BuffType when
 * e_BuffRegister fires, removes one on e_BuffCancellation, and reports each change and each
 * frame's update through EventDispatcher. Building adds the component and hooks both events only
 * once per object, and sets the static instance. DestroyLocal unhooks the events, ends every buff
 * and removes the component. It also rolls which prop takes a star's place.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色身上的 Buff 管理: 注册/取消/计时, 以及星星位置随机出现的道具
/// </summary>
public class BuffController : MonoBehaviour
{
    /// <summary>
    /// Points at the controller most recently returned by Building.
    /// </summary>
    public static BuffController instance;

    /// <summary>
    /// 正在生效的 Buff
    /// </summary>
    private List<BuffBase> listBuff = new List<BuffBase>();

    /// <summary>
    /// 星星位置可出现的道具及概率 (与对应 Buff 的 propProbability 相同)
    /// </summary>
    private static readonly KeyValuePair<PropObstacleType, float>[] propProbabilitys = new KeyValuePair<PropObstacleType, float>[]
    {
        new KeyValuePair<PropObstacleType, float>(PropObstacleType.doubleStar, 0.002f),
        new KeyValuePair<PropObstacleType, float>(PropObstacleType.doubleScore, 0.002f),
        new KeyValuePair<PropObstacleType, float>(PropObstacleType.shiled, 0.005f),
        new KeyValuePair<PropObstacleType, float>(PropObstacleType.sprint, 0.001f),
        new KeyValuePair<PropObstacleType, float>(PropObstacleType.Line, 0.005f),
    };

    public static BuffController Building(GameObject playerGo)
    {
        BuffController _controller = playerGo.GetComponent<BuffController>();
        if (_controller == null)
        {
            _controller = playerGo.AddComponent<BuffController>();
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffRegister, _controller.e_BuffRegister);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffCancellation, _controller.e_BuffCancellation);
        }
        instance = _controller;
        return _controller;
    }

    /// <summary>
    /// Buff 类型对应的 Buff (JumpCannon3 为冲刺, Shield 为护盾)
    /// </summary>
    private BuffBase CreateBuff(BuffType mType)
    {
        // Types with no case, such as NON, give null, and registration ignores them.
        switch (mType)
        {
            case BuffType.doubleGold:
                return new BuffGold();
            case BuffType.doubleScore:
                return new BuffScore();
            case BuffType.shield:
            case BuffType.Shield:
                return new BuffShield();
            case BuffType.sprint:
            case BuffType.JumpCannon3:
                return new BuffSprint();
            case BuffType.Line:
                return new BuffLine();
            case BuffType.NewCannon:
                return new BuffSafeCannon();
            case BuffType.SlowTime:
                return new BuffSlow();
            case BuffType.JumpCannon1:
                return new BuffJump();
        }
        return null;
    }

    /// <summary>
    /// Matches on each stored buff's own buffType and returns the first match, or null.
    /// </summary>
    private BuffBase GetBuff(BuffType mType)
    {
        for (int i = 0; i < listBuff.Count; i++)
        {
            if (listBuff[i].buffType == mType)
            {
                return listBuff[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 注册 Buff, 已生效的同类 Buff 只刷新时间
    /// </summary>
    private void e_BuffRegister(object mValue)
    {
        BuffBase _buff = CreateBuff((BuffType)mValue);
        if (_buff == null)
            return;
        // Duplicates are found by class, not by BuffType, so registering Shield while a shield
        // buff is active refreshes that buff instead of adding a second one.
        for (int i = 0; i < listBuff.Count; i++)
        {
            if (listBuff[i].GetType() == _buff.GetType())
            {
                listBuff[i].RefreshTime();
                return;
            }
        }
        // Only a new buff is initialized and added. The two events then report it as started and
        // pass the whole list to the UI.
        _buff.Initialization(0);
        listBuff.Add(_buff);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PropState, new KeyValuePair<BuffBase, bool>(_buff, true));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegisterUI, listBuff);
    }

    /// <summary>
    /// 取消 Buff
    /// </summary>
    private void e_BuffCancellation(object mValue)
    {
        // Unlike registration, cancellation looks up by buffType value rather than by class.
        BuffBase _buff = GetBuff((BuffType)mValue);
        if (_buff == null)
            return;
        listBuff.Remove(_buff);
        _buff.DestroyLocal();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PropState, new KeyValuePair<BuffBase, bool>(_buff, false));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellationUI, listBuff);
    }

    void Update()
    {
        // Walks backward and rechecks the index, so the loop survives the list shrinking while
        // OnUpdateBuff runs.
        for (int i = listBuff.Count - 1; i >= 0; i--)
        {
            if (i < listBuff.Count)
            {
                listBuff[i].OnUpdateBuff();
            }
        }
        if (listBuff.Count > 0)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffUpdate, listBuff);
        }
    }

    public bool HaveBuff(BuffType mType)
    {
        return GetBuff(mType) != null;
    }

    /// <summary>
    /// 是否在冲刺中
    /// </summary>
    public bool IsRunningBuff_Sprite()
    {
        return HaveBuff(BuffType.sprint);
    }

    /// <summary>
    /// 星星位置随机出现的道具, 未中时为星星
    /// </summary>
    public PropObstacleType DoRandomProp()
    {
        // The roll is reduced by each chance in turn. For example, 0.003 misses doubleStar
        // (0.002), becomes 0.001 and hits doubleScore. The chances total 0.015, so a star comes
        // back 98.5% of the time.
        float _random = Random.Range(0f, 1f);
        for (int i = 0; i < propProbabilitys.Length; i++)
        {
            if (_random < propProbabilitys[i].Value)
            {
                return propProbabilitys[i].Key;
            }
            _random -= propProbabilitys[i].Value;
        }
        return PropObstacleType.star;
    }

    /// <summary>
    /// 结束时取消所有 Buff 并移除
    /// </summary>
    public void DestroyLocal()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_BuffRegister, e_BuffRegister);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_BuffCancellation, e_BuffCancellation);
        // Ends each buff without sending On_PropState or the UI events.
        for (int i = 0; i < listBuff.Count; i++)
        {
            listBuff[i].DestroyLocal();
        }
        listBuff.Clear();
        Destroy(this);
    }
}
