// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loads. The host registers a builder
// for each scene name (stand-in only: SceneManager.RegisterScene); a scene with none loads empty.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, AsyncOperation>> s_pending = new List<KeyValuePair<string, AsyncOperation>>();
        static string s_active = "";

        /// <summary>Stand-in only: the code that builds the named scene's objects.</summary>
        public static void RegisterScene(string name, Action build) { s_builders[name] = build; }

        public static Scene GetActiveScene() { return new Scene { name = s_active }; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            s_pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        internal static void ProcessLoads()
        {
            foreach (var load in s_pending.ToArray())
            {
                s_pending.Remove(load);
                foreach (GameObject root in EngineLoop.Roots())
                    if (!root.m_dontDestroy) root.DestroyNow();
                s_active = load.Key;
                // Unity logs nothing on a scene load; this line is the stub's own.
                Debug.Log("[SceneManager] loaded scene " + load.Key);
                Action build;
                if (s_builders.TryGetValue(load.Key, out build)) build();
                load.Value.Complete();
            }
        }

        internal static void Reset()
        {
            s_builders.Clear();
            s_pending.Clear();
            s_active = "";
        }
    }
}
