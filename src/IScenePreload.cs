/// <summary>
/// Implementers provide one Load method that takes no arguments and returns nothing.
/// </summary>
public interface IScenePreload
{
    void Load();
}
