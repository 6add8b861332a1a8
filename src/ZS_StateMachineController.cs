/// <summary>
/// Holds states under their StateMachineName and switches between them; registering a second state
/// with the same name replaces the first. ActiveState ignores unknown names, and otherwise enters
/// the new state before exiting the current one, so activating the current name again gives that
/// object Enter then Exit. GetState returns null for a missing name or a state of another type.
/// </summary>
public class ZS_StateMachineController : RegisterAble<string, ZS_STATE_MACHINE>
{
    private ZS_STATE_MACHINE m_currentState;

    public ZS_StateMachineController()
    {
    }

    /// <summary>
    /// 获取状态机
    /// </summary>
    public T GetState<T>(string viewName) where T : class
    {
        return GetByKey(viewName) as T;
    }

    /// <summary>
    /// 调动状态机
    /// </summary>
    public void ActiveState(string _stateName)
    {
        ZS_STATE_MACHINE machina = GetByKey(_stateName);

        if (machina != null)
        {
            machina.StateMachineEnter();

            if (m_currentState != null)
                m_currentState.StateMachineExit();

            m_currentState = machina;
        }
    }
    
    /// <summary>
    /// 状态机登记
    /// </summary>
    public void StateMachineRegister(ZS_STATE_MACHINE _machineState)
    {
        Register(_machineState.StateMachineName(), _machineState);
    }

    public void StateMachineUNRegisterByName(string _stateName)
    {
        UnRegister(_stateName);
    }

    public void StateMachineUNRegister(ZS_STATE_MACHINE _machinestate)
    {
        UnRegister(_machinestate.StateMachineName());
    }

}
