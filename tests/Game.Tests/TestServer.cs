// Starts the server stand-in in the test process, once.
public static class TestServer
{
    public static void EnsureStarted()
    {
        GameServer.Server.Start();
    }
}
