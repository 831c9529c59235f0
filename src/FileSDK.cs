/*
 * Reads and writes files under Application.persistentDataPath, joining each relative path with
 * Path.Combine. The readers return null for a missing file instead of throwing.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 本地文件, 相对路径在 Application.persistentDataPath 下
/// </summary>
public class FileSDK
{
    static string FullPath(string path)
    {
        return Path.Combine(Application.persistentDataPath, path);
    }

    public static string GetFileStr(string path)
    {
        string full = FullPath(path);
        if (!File.Exists(full))
            return null;
        return File.ReadAllText(full);
    }

    public static void WriteFilestr(string path, string text)
    {
        string full = FullPath(path);
        // Creates any missing parent folders first, so a first save to a nested path succeeds. An
        // existing file is overwritten.
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, text);
    }

    public static byte[] GetFileData(string path)
    {
        string full = FullPath(path);
        if (!File.Exists(full))
            return null;
        return File.ReadAllBytes(full);
    }
}
