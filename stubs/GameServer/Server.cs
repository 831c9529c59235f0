// Stand-in for the game's server: a console program on 127.0.0.1 answering the client's
// game protocol over TCP (TcpServer) and its web API over HTTP (WebApi), from a small in-memory
// state built from the requests. The ports come from Resources/Config/settings.json.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
    public static class Server
    {
        static bool started;
        public static JsonData Settings;
        // The client's rooms (Resources/Config/Room.xml): their base stake and minimum coins.
        public static List<RoomType> Rooms;

        public static void Start()
        {
            if (started) return;
            started = true;
            Settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "settings.json")));
            // The client's tables (shop, tasks, items, VIP, achievements) that the stand-in prices and credits by.
            GameConfig.Init();
            Rooms = XMlDesSer.XmlDeserialize<List<RoomType>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "Room.xml")));
            TcpServer.Start((string)Settings["ServerHost"], (int)Settings["ServerPort"]);
            WebApi.Start((string)Settings["ServerHost"], (int)Settings["WebPort"]);
        }

        public static RoomType Room(int roomIndex)
        {
            return Rooms.Find(r => r.RoomIndex == roomIndex);
        }

        public static void Main(string[] args)
        {
            Start();
            Console.WriteLine("game server stand-in on " + Settings["ServerHost"] + ": tcp " + Settings["ServerPort"] + ", http " + Settings["WebPort"]);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
