/// <summary>
/// The game list and version information of the web server.
/// </summary>
public static class GameVerInterface
{
    /// <summary>
    /// Asked for after login; nothing in the client reads the game list, so nothing is fetched.
    /// </summary>
    public static void GetGameVerInfo()
    {
    }
}
