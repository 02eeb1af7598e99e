// Stands in for Unity's Resources: returns what the host registered under a path (prefabs: see
// Register), else reads the text files the game keeps under src/Resources, which the build copies
// beside the program, as TextAssets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        // For the host: Load(path) returns this object. A GameObject leaves the scene and becomes a prefab.
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go && !go.asset)
            {
                if (go.tf.parentTf is null)
                    Engine.roots.Remove(go);
                go.asset = true;
            }
            registered[path] = asset;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset))
                return asset;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return null;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }
}
