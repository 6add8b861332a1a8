/// <summary>
/// The names under which the login and game states register with the state controller.
/// </summary>
public class StateNames
{
    public StateNames()
    {
    }
    public static string LOGIN = "LoginState";
    public static string GAME = "GameState";
}
