// Stand-in for the game engine's UnityEngine API (plain, not an engine): Resources and TextAsset, read from the Resources folder next to the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // "X.json"/"X.txt"/"X.bytes" is a TextAsset; a placeholder "X" or "X.prefab" is a blank prefab; the same object on each load.
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset) && asset != null)
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            asset = null;
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                if (asset == null && File.Exists(file + ext))
                {
                    asset = new TextAsset(File.ReadAllText(file + ext)) { name = name };
                }
            }
            if (asset == null && (File.Exists(file) || File.Exists(file + ".prefab")))
            {
                asset = GameObject.NewAsset(name);
            }
            loaded[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        // Scene objects, inactive ones too.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.FindAll<T>(true);
        }
    }
}
