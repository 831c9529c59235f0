// The game protocol part of the server stand-in (CDSMessageData packets over TCP).
namespace GameServer
{
    public static class TcpServer
    {
        public static void Start(string host, int port)
        {
        }
    }
}
