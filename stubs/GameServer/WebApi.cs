// The web API part of the server stand-in (HTTP: JSON, XML, images, sound files).
namespace GameServer
{
    public static class WebApi
    {
        public static void Start(string host, int port)
        {
        }
    }
}
