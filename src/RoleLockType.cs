/// <summary>
/// 角色解锁状态
/// </summary>
public enum RoleLockType
{
    Role_Lock,              //未解锁
    Role_Unlocked,          //已解锁
    Role_CanUnlock,         //可解锁
    Role_TommorrowUnlock,   //明天解锁
    Role_ShowLock,          //显示锁定
    Null,
}
