public class MessageData
{
    /// <summary>
    /// MD5 的十六进制小写文本
    /// </summary>
    public static string PwdMd5(string s)
    {
        return GameMath.getMd5Hash(s);
    }
}
