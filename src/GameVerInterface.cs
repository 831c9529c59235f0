using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game list and version information of the web server.
/// </summary>
public static class GameVerInterface
{
    // The game list last fetched.
    private static GamelistRoot gameList;

    /// <summary>
    /// Fetches the game list for this game and channel version.
    /// </summary>
    public static void GetGameVerInfo()
    {
        string url = GameConfig.URL_Web + "gamever?gid=" + GameConfig.GameId + "&ver=" + System.Uri.EscapeDataString(GameConfig.GameChannelVer);
        GameWWW.DownLoad(url, null, null, delegate (WWW www, object arg)
        {
            if (www.error != null)
            {
                Debug.Log("GameVerInterface.GetGameVerInfo: " + www.error);
                return;
            }
            try
            {
                gameList = (GamelistRoot)new XmlSerializer(typeof(GamelistRoot)).Deserialize(new StringReader(www.text));
            }
            catch (System.Exception e)
            {
                Debug.Log("GameVerInterface.GetGameVerInfo: " + e.Message);
            }
        });
    }
}
