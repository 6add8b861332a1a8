/// <summary>
/// TutorialViewModule 的事件Id
/// </summary>
public enum EventTypes
{
    OnLanguageChange = 24,
}
