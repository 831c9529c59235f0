// Stands in for UnityEngine.Resources: loads from the Resources folder beside the program. A .prefab file is a
// prefab view (see PrefabView), images are Texture2D, sounds AudioClip, any other file a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static Resources()
        {
            Engine.Resetting += cache.Clear;
        }

        /// <summary>
        /// Only this one folder beside the program is searched, whereas Unity looks in every
        /// Resources folder of the project.
        /// </summary>
        public static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>The asset at path (no extension) that fits type; a component type means that component of a prefab's root. Null when none.</summary>
        public static Object Load(string path, Type type)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            List<string> files = new List<string>(Directory.GetFiles(dir, file + ".*"));
            files.Sort(StringComparer.Ordinal);
            foreach (string f in files)
            {
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                Type kind = Kind(f);
                bool component = typeof(Component).IsAssignableFrom(type) && kind == typeof(GameObject);
                if (!component && !type.IsAssignableFrom(kind)) continue;
                Object asset;
                if (!cache.TryGetValue(f, out asset) || asset == null)
                {
                    asset = Read(f, kind, file);
                    cache[f] = asset;
                }
                if (component) return ((GameObject)asset).GetComponent(type);
                return asset;
            }
            return null;
        }

        static Type Kind(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".prefab": return typeof(GameObject);
                case ".png":
                case ".jpg": return typeof(Texture2D);
                case ".wav":
                case ".mp3":
                case ".ogg": return typeof(AudioClip);
                default: return typeof(TextAsset);
            }
        }

        static Object Read(string file, Type kind, string name)
        {
            Object asset;
            if (kind == typeof(GameObject))
            {
                return PrefabView.Parse(File.ReadAllText(file, Encoding.UTF8), file);
            }
            if (kind == typeof(Texture2D))
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(File.ReadAllBytes(file));
                asset = t;
            }
            else if (kind == typeof(AudioClip))
            {
                asset = AudioClip.FromWav(name, File.ReadAllBytes(file));
            }
            else
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// Nothing is unloaded and the operation comes back already done, whereas Unity unloads
        /// assets that are no longer referenced, asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }
    }

    /// <summary>Stands in for UnityEngine.TextAsset: a text file's contents.</summary>
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] bytes)
        {
            data = bytes;
        }

        public string text
        {
            get
            {
                bool bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(data, 3, data.Length - 3) : Encoding.UTF8.GetString(data);
            }
        }
    }
}
