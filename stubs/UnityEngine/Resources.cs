// Stand-in for Unity's Resources and asset types (TextAsset, AudioClip, Font, Sprite): registered prefabs or files under ResourcesPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] extensions = { "txt", "csv", "json", "bytes", "ogg", "wav", "mp3", "ttf", "otf", "png" };

        internal static void ClearCache()
        {
            cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object found))
            {
                return found;
            }
            Object asset = null;
            if (Engine.prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                Engine.assetDepth++;
                try
                {
                    asset = build();
                }
                finally
                {
                    Engine.assetDepth--;
                }
            }
            else
            {
                foreach (string ext in extensions)
                {
                    string file = Path.Combine(Engine.ResourcesPath, path + "." + ext);
                    if (File.Exists(file))
                    {
                        asset = FromFile(file, ext);
                        break;
                    }
                }
            }
            if (asset != null)
            {
                cache[path] = asset;
            }
            return asset;
        }

        /// <summary>
        /// Unlike Unity's imported assets, audio, font and png files give objects carrying only the
        /// file name and none of the file's data, and every other listed extension, .bytes
        /// included, is read as text.
        /// </summary>
        static Object FromFile(string file, string ext)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (ext)
            {
                case "ogg":
                case "wav":
                case "mp3":
                    return new AudioClip(name);
                case "ttf":
                case "otf":
                    return new Font(name);
                case "png":
                    return new Sprite(name);
                default:
                    return new TextAsset(File.ReadAllText(file)) { name = name };
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
