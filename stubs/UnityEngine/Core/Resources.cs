// Stand-in for the Unity engine (UnityEngine): Resources. Prefabs and other assets are registered by the
// host (stand-in only: Resources.RegisterPrefab); text assets are read from the Resources folder next to
// the program. What is absent loads as null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> s_assets = new Dictionary<string, List<Object>>();
        static readonly string[] s_textExtensions = { ".txt", ".csv", ".bytes", ".json", ".xml" };

        /// <summary>The folder text assets are read from.</summary>
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Stand-in only: makes an asset loadable at path. A GameObject leaves the scene and
        /// becomes a prefab: nothing in it wakes or updates; Instantiate makes live copies.</summary>
        public static void RegisterPrefab(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                if (go.transform.parent != null) go.transform.SetParent(null, false);
                EngineLoop.RemoveRoot(go);
                go.m_isAsset = true;
            }
            List<Object> list;
            if (!s_assets.TryGetValue(path, out list)) s_assets[path] = list = new List<Object>();
            list.Add(asset);
        }

        internal static void Reset() { s_assets.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            List<Object> list;
            if (s_assets.TryGetValue(path, out list))
            {
                foreach (Object o in list)
                {
                    if (Object.IsNull(o)) continue;
                    if (systemTypeInstance.IsInstanceOfType(o)) return o;
                    GameObject go = o as GameObject;
                    if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                    {
                        Component c = go.GetComponent(systemTypeInstance);
                        if (c != null) return c;
                    }
                }
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in s_textExtensions)
                {
                    string file = Path.Combine(folder, path + ext);
                    if (File.Exists(file))
                    {
                        TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                        asset.name = Path.GetFileName(path);
                        return asset;
                    }
                }
            }
            // Unity loads the clip's audio data, but here only its length is kept. The header
            // fields come from the fixed offsets of the standard PCM wave layout. The frame count
            // is the data size over the bytes per frame: 88200 data bytes with 2 channels of 16
            // bits gives 88200 / 4 = 22050 frames.
            string wav = Path.Combine(folder, path + ".wav");
            if (systemTypeInstance.IsAssignableFrom(typeof(AudioClip)) && File.Exists(wav))
            {
                // A PCM wave file: only its length is kept.
                byte[] b = File.ReadAllBytes(wav);
                int channels = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
                int data = BitConverter.ToInt32(b, 40);
                return AudioClip.Create(Path.GetFileName(path), data / (channels * bits / 8), channels, rate, false);
            }
            return null;
        }

        public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }

        /// <summary>
        /// Only registered assets are listed here, not the text or wave files that Load reads from
        /// the folder, while Unity's LoadAll returns every asset under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            foreach (KeyValuePair<string, List<Object>> pair in s_assets)
            {
                if (pair.Key != path && !pair.Key.StartsWith(path.TrimEnd('/') + "/")) continue;
                foreach (Object o in pair.Value)
                    if (!Object.IsNull(o) && o is T) result.Add((T)o);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Does nothing here, while Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        /// <summary>
        /// Returns an operation that is already done and unloads nothing, while Unity frees assets
        /// that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
