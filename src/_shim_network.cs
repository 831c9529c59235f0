// TEMPORARY shim for the network helper until the engine stand-in and the model land; deleted before the final commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }
    public enum RuntimePlatform { LinuxPlayer = 13, WindowsPlayer = 2, WindowsEditor = 7 }

    public class Object
    {
        public string name;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<IEnumerator> routines = new List<IEnumerator>();

        public Coroutine StartCoroutine(IEnumerator e)
        {
            if (Engine.Step(e))
                routines.Add(e);
            return null;
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public float end;
        public WaitForSeconds(float s) { end = Time.time + s; }
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        public GameObject(string n) { name = n; Engine.objects.Add(this); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            comps.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }
    }

    public static class Debug
    {
        public static void Log(object o) { Console.WriteLine(o); }
        public static void LogError(object o) { Console.WriteLine(o); }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode k) { return Engine.pressed == k; }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "hall_persist");
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(f) ? new TextAsset { text = File.ReadAllText(f) } : null;
        }
    }

    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string name) { }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public T CallStatic<T>(string m, params object[] a) { return default(T); }
        public void Dispose() { }
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static KeyCode pressed, next;
        public static bool QuitRequested;

        internal static void Call(Component c, string m)
        {
            var mi = c.GetType().GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (mi != null) mi.Invoke(c, null);
        }

        internal static bool Step(IEnumerator e)
        {
            while (true)
            {
                object cur = e.Current;
                if (cur is WaitForSeconds && Time.time < ((WaitForSeconds)cur).end) return true;
                if (!e.MoveNext()) return false;
                if (!(e.Current is WaitForSeconds)) return true;
            }
        }

        public static void PressKey(KeyCode k) { next = k; }

        public static void Frame()
        {
            pressed = next; next = KeyCode.None;
            Time.time += Time.deltaTime;
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.comps.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.started) { mb.started = true; Call(c, "Start"); }
                    Call(c, "Update");
                    if (mb != null) mb.routines.RemoveAll(r => !Step(r));
                }
        }

        public static bool RunUntil(Func<bool> done, float seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Frame();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        public static void Reset()
        {
            foreach (GameObject g in objects)
                foreach (Component c in g.comps) Call(c, "OnDestroy");
            objects.Clear();
        }
    }
}

public delegate void Event_Desk(int type, string desc);

public class Player
{
    public int Uid, m_Uid, sp, Usex, VipLevel, LoginDay, KingHuKG, State, MeiliLevel, GameWinNum, GameLoseNum, PlayerIndex;
    public string Nick, pwdMd5, Autograph;
    public byte Siteid;
    public bool IsReConnect, Enable;
    public long m_Coin0, m_Coin1, m_Coin2, m_Coin3, m_Coin4, m_Coin5, m_Coin6, m_Coin7;
    public void UpdatePlayerCoin(int cointype, long delta, int flag) { if (cointype == 0) m_Coin0 += delta; }
}

public class Desk
{
    public static Player[] Players = { new Player(), new Player() };
    public static int DeskPwd, DeskType, Owner;
    public static byte GetPlayerIndexBySiteId(byte siteId) { return (byte)(siteId == Players[0].Siteid ? 0 : 1); }
}

public class Room
{
    public static CurrRoomInfo currRoomInfo = new CurrRoomInfo();
}

public class GameConfig
{
    public static int GameId = 1;
    public static string ServerHost = "127.0.0.1";
    public static int ServerPort = 17001;
}
