/// <summary>
/// The contract for a state: a unique name used for registration, plus enter and exit hooks.
/// </summary>
public abstract class ZS_STATE_MACHINE
{
    public abstract string StateMachineName();

    public abstract void StateMachineEnter();

    public abstract void StateMachineExit();
}
