// Stand-in for the Unity engine: Debug. Writes to Console.Out ("Warning: " / "Error: " prefixes);
// Debug.onLog(type, message) lets a test see every line ("Log", "Warning", "Error", "Exception").
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static event Action<string, string> onLog;

        static void Write(string type, string prefix, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text);
            onLog?.Invoke(type, text);
        }

        public static void Log(object message) { Write("Log", "", message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write("Warning", "Warning: ", message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write("Error", "Error: ", message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write("Exception", "Exception: ", exception); }
    }
}
