// Stand-in for Unity's Resources (UnityEngine): assets from <output>/Resources/. A config table (<path>.txt) is a
// TextAsset, <path>.prefab a plain prefab file (PrefabFile); any other asset is missing art: a blank placeholder
// named after the last part of the path (a placeholder GameObject for GameObject). The same path and type give
// the same asset each time, until UnloadAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        private static string BaseFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + "|" + path;
            Object asset;
            if (_loaded.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            asset = Read(path, systemTypeInstance);
            if (asset != null)
            {
                _loaded[key] = asset;
            }
            return asset;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest(Load(path, typeof(T)));
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> entry in new List<KeyValuePair<string, Object>>(_loaded))
            {
                if (ReferenceEquals(entry.Value, assetToUnload))
                {
                    _loaded.Remove(entry.Key);
                }
            }
        }

        private static Object Read(string path, Type type)
        {
            string file = Path.Combine(BaseFolder, path);
            string assetName = Path.GetFileName(path);
            if (type == typeof(GameObject) && File.Exists(file + ".prefab"))
            {
                return PrefabFile.Read(file + ".prefab", assetName);
            }
            if (type == typeof(TextAsset) && File.Exists(file + ".txt"))
            {
                TextAsset text = new TextAsset(File.ReadAllBytes(file + ".txt"));
                text.name = assetName;
                return text;
            }
            // Missing: a blank placeholder.
            if (type == typeof(GameObject))
            {
                GameObject placeholder = new GameObject(assetName, false);
                placeholder._placeholder = true;
                return placeholder;
            }
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = assetName;
            return blank;
        }
    }

    // Loaded at once: done when made.
    public class ResourceRequest : YieldInstruction
    {
        private readonly Object _asset;

        internal ResourceRequest(Object asset)
        {
            _asset = asset;
        }

        public Object asset
        {
            get { return _asset; }
        }
    }
}
