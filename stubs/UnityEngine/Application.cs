// Stands in for UnityEngine.Application and UnityEngine.RuntimePlatform: a Linux player (Unity's numbers),
// a data folder beside the program, Quit ending the host's loop, level loads calling the host's scene builders.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>A folder "Data" beside the program, made on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>Writes a blank PNG of the screen's size at the end of the frame (a relative name goes under persistentDataPath).</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            Engine.OnEndOfFrame(() => File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG()));
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        /// <summary>Builds the scene with the host's builder on the next frame; done then.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.OnNextFrame(() =>
            {
                Engine.BuildScene(name);
                op.isDone = true;
            });
            return op;
        }

        public static void LoadLevelAdditive(string name)
        {
            Engine.BuildScene(name);
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        LinuxPlayer = 13,
    }
}
