/// <summary>
/// Two values, Stop and PlayForward, numbered 0 and 1.
/// </summary>
public enum TweenElementInitType
{
    Stop,
    PlayForward,
}
