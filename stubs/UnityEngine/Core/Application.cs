// Stand-in for the Unity engine (UnityEngine): Application. persistentDataPath and streamingAssetsPath are
// folders on disk; the environment variables UNITY_PERSISTENT_DATA_PATH and UNITY_STREAMING_ASSETS_PATH move them.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        Android = 11
    }

    public static class Application
    {
        /// <summary>
        /// In this stub, platform is a settable field set to Android; in Unity it is a read-only
        /// property giving the running platform.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static string dataPath { get { return AppContext.BaseDirectory; } }

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string streamingAssetsPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH");
                return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "StreamingAssets") : dir;
            }
        }
    }
}
