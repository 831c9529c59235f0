using System.Reflection;
using UnityEngine;

// The hall started as the host starts it (HallScene.Build), logged in against the server stand-in.
public static class HallFixture
{
    public static UIManage Start()
    {
        Engine.Reset();
        TestServer.EnsureStarted();
        // The previous hall's handlers stay on the static events (UIManage never detaches them).
        foreach (System.Type t in new[] { typeof(MessageLogic), typeof(Desk) })
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (typeof(System.Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(null, null);
            }
        }
        Desk.Players = (Player[])typeof(Desk).GetMethod("NewPlayers", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        HallScene.Build();
        Engine.RunUntil(() => MessageLogic.m_LoginState == 3 && UIManage.Self.GetFrmState<UIFrmRoom>() == 1);
        return UIManage.Self;
    }
}
