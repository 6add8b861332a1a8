/// <summary>
/// 界面系统 (GameLauncher.gameUISystem)
/// </summary>
public enum UISystemType
{
    Default = 0,
    SkinChange,
    NormalGame,
}
