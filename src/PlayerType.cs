/// <summary>
/// 角色状态
/// </summary>
public enum PlayerType
{
    /// <summary>
    /// NONE is 0, the default of any unassigned PlayerType; each later member counts up by one.
    /// </summary>
    NONE,
    NORMAL,
    LOAD,
    EMISSION,
    EMISSIONSmall,
    JumpEmission,
    Jump3Emission,
    Stop,
    DEATH,
    Death_By_PoisonGas,
    CombosReady,
    CombosClose,
    CombosReach,
    CombosChest,
    RocketReady,
    RocketStay,
    RocketExit,
    ReadyReflex,
}
