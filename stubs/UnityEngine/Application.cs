// Stand-in for the Unity engine: Application. Quit() asks the host to stop (EngineLoop.QuitRequested)
// after sending OnApplicationQuit. persistentDataPath is set by the host (default: a temp folder).
// internetReachability is settable; it reads as reached over a local network unless set otherwise.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_PersistentDataPath;

        public static string persistentDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(s_PersistentDataPath))
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; PlayerPrefs.Reload(); }
        }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit() { EngineLoop.SendApplicationQuit(); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
