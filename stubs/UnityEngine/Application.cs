// Stand-in for the Unity engine: Application (paths, platform, quit, log event) for a Linux player.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        static bool s_InLog;

        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            if (s_InLog) return;
            s_InLog = true;
            try
            {
                logMessageReceived?.Invoke(condition, stack, type);
            }
            catch (Exception e) { Console.WriteLine("[Exception] in log handler: " + e.Message); }
            finally { s_InLog = false; }
        }

        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        public static string persistentDataPath
        {
            get
            {
                // Unity derives this path from the company and product names. Here it comes from
                // an environment variable or a folder under the system temp path, and the folder
                // is created on each read.
                string p = Environment.GetEnvironmentVariable("BK_PERSISTENT_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "BronzeKnight", "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string p = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Always LinuxPlayer whatever the host; isEditor, isPlaying and the versions are fixed
        /// too.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string version { get { return "1.0.0"; } }
        public static string unityVersion { get { return "2017.4.0f1"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        static NetworkReachability s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static NetworkReachability internetReachability { get { return s_Reachability; } }

        /// <summary>For tests: what internetReachability answers.</summary>
        internal static void SetReachability(NetworkReachability r) { s_Reachability = r; }

        public static void Quit() { Engine.Quit(); }

        /// <summary>
        /// Only logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        internal static void ResetApplication()
        {
            targetFrameRate = -1;
            runInBackground = false;
            s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
