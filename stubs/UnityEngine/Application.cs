// Stand-in for Unity's engine: Application, the running player (written from its callers in src/).
// Settings: HKPlatform names the RuntimePlatform reported (default WindowsEditor); HKDataRoot is the folder that
// holds dataPath (Assets), streamingAssetsPath (Assets/StreamingAssets) and persistentDataPath (Persistent)
// (default: UnityData under the current directory); HKReachability names the NetworkReachability reported.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_loadedLevelName = "";

        public static RuntimePlatform platform { get; } = Setting("HKPlatform", RuntimePlatform.WindowsEditor);
        public static NetworkReachability internetReachability { get; } = Setting("HKReachability", NetworkReachability.ReachableViaLocalAreaNetwork);
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get { return s_loadedLevelName; } }

        private static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("HKDataRoot");
                return Path.GetFullPath(string.IsNullOrEmpty(root) ? "UnityData" : root).Replace('\\', '/');
            }
        }

        public static string dataPath { get { return Root + "/Assets"; } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Root + "/Persistent";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        private static T Setting<T>(string variable, T fallback) where T : struct
        {
            return Enum.TryParse(Environment.GetEnvironmentVariable(variable), out T value) ? value : fallback;
        }

        // Loaded at the end of the frame: objects not kept by DontDestroyOnLoad go, the name is recorded.
        public static void LoadLevel(string name)
        {
            EngineLoop.LoadLevel(name);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return EngineLoop.LoadLevel(levelName);
        }

        // Scripts get OnApplicationQuit; the host sees EngineLoop.quitRequested and stops.
        public static void Quit()
        {
            if (EngineLoop.quitRequested) return;
            EngineLoop.quitRequested = true;
            EngineLoop.Broadcast("OnApplicationQuit");
        }
    }
}
