// The host's input, as the engine would pass it on:
//   click <Component> <Method> [n]  calls the public handler that a button's prefab wires, on the n-th
//                                   (from 0) active component of that type
//   click <object> [n]              a click on the n-th active object of that name (NGUI's OnClick)
//   key <KeyCode>                   a key press (Escape) for the next frame
//   type <object> <text>            typed text into the active UIInput on the object of that name
//   send <object> <method> <text>   a message from the Android host, as UnitySendMessage delivers it: the
//                                   method taking a text, called with text on the active object of that name
//   award [pid [contact]]           the prize shop (Award), which has no screen: lists the prizes and the
//                                   player's 兑换券, or exchanges prize pid with contact as every contact
//                                   detail, once its CheckAward passes (wait for the answer)
//   screen                          prints the visible screens and their labels
//   wait <seconds>                  runs frames for that long
//   quit                            Application.Quit
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class HostInput
{
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : "");
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame();
                break;
            case "type":
                UIInput input = UnityEngine.Object.FindObjectsOfType<UIInput>().FirstOrDefault(i => i.gameObject.name == words[1]);
                if (input == null)
                {
                    Console.WriteLine("no input " + words[1]);
                    return;
                }
                input.value = words.Length > 2 ? words[2] : "";
                break;
            case "send":
                Send(words[1], words.Length > 2 ? words[2] : "");
                break;
            case "award":
                Prize(words.Length > 1 ? int.Parse(words[1]) : 0, words.Length > 2 ? words[2] : "");
                break;
            case "screen":
                Console.Write(Screen());
                break;
            case "wait":
                DateTime until = DateTime.Now.AddSeconds(float.Parse(words[1]));
                while (DateTime.Now < until && !Engine.QuitRequested)
                {
                    Engine.Frame();
                    Thread.Sleep(20);
                }
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    static void Click(string typeName, string rest)
    {
        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int number;
        if (args.Length == 0 || int.TryParse(args[0], out number))
        {
            Transform[] named = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == typeName).ToArray();
            number = args.Length == 0 ? 0 : int.Parse(args[0]);
            if (named.Length <= number)
            {
                Console.WriteLine("no visible " + typeName);
                return;
            }
            named[number].gameObject.SendMessage("OnClick");
            Engine.Frame();
            return;
        }
        int index = args.Length > 1 ? int.Parse(args[1]) : 0;
        MonoBehaviour[] found = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.GetType().Name == typeName).ToArray();
        if (found.Length <= index)
        {
            Console.WriteLine("no visible " + typeName);
            return;
        }
        MonoBehaviour target = found[index];
        MethodInfo method = target.GetType().GetMethod(args[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (method == null)
        {
            Console.WriteLine(typeName + " has no " + args[0]);
            return;
        }
        method.Invoke(target, method.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? (object)target.gameObject : null).ToArray());
        Engine.Frame();
    }

    static void Send(string objectName, string rest)
    {
        string[] args = rest.Split(new[] { ' ' }, 2);
        Transform target = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == objectName);
        if (target == null)
        {
            Console.WriteLine("no visible " + objectName);
            return;
        }
        target.gameObject.SendMessage(args[0], args.Length > 1 ? args[1] : "");
        Engine.Frame();
    }

    static void Prize(int pid, string contact)
    {
        if (Award.mon == null)
        {
            Award.mon = UIManage.Self;
            Award.mon.StartCoroutine(Award.askAwardXml());
            Engine.RunUntil(() => Award.IsLoadXml, 5);
        }
        Player p = Desk.Players[0];
        GameAwards[] all = Award.awardCurrAwardArr.Skip(1).Where(l => l != null).SelectMany(l => l).ToArray();
        GameAwards award = all.FirstOrDefault(a => a.awardID == pid);
        if (award == null)
        {
            foreach (GameAwards a in all)
            {
                Console.WriteLine(a.awardID + " " + a.strName + " " + a.strCoin);
            }
            Console.WriteLine(ConstString.CoinName[5] + " " + p.m_Coin5);
            return;
        }
        int check = award.CheckAward(p);
        if (check != (int)GameConfig.enNewAwardRslt.enSuccess)
        {
            Console.WriteLine("CheckAward " + (GameConfig.enNewAwardRslt)check);
            return;
        }
        Award.dh_myinfo = new dh_userInfo() { QQ = contact, TelMoney = contact, Name = contact, Bianma = contact, Addr = contact, Tel = contact };
        Award.askGetPrize(award, ret => Console.WriteLine("askGetPrize " + ret + ", " + ConstString.CoinName[5] + " " + p.m_Coin5));
    }

    /// <summary>
    /// The visible screens (active panels: the hall's forms and the game's table) with the texts of
    /// their enabled, active labels.
    /// </summary>
    public static string Screen()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>())
        {
            UIFrmBase frm = panel.GetComponent<UIFrmBase>();
            string labels = "";
            foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
            {
                if (label.enabled && !string.IsNullOrEmpty(label.text) && PanelOf(label.transform) == panel)
                {
                    labels += " " + label.gameObject.name + "=\"" + label.text + "\"";
                }
            }
            if (frm != null || labels != "")
            {
                sb.AppendLine("[" + (frm != null ? frm.GetType().Name : panel.gameObject.name) + "]" + labels);
            }
        }
        return sb.ToString();
    }

    static UIPanel PanelOf(Transform t)
    {
        while (t.GetComponent<UIPanel>() == null)
        {
            t = t.parent;
        }
        return t.GetComponent<UIPanel>();
    }
}
