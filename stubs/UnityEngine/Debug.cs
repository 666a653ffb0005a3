// Stand-in for UnityEngine.Debug (Unity engine): Log, LogWarning and LogError print to the console and raise Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(message, "", LogType.Log); }

        public static void LogWarning(object message) { Write(message, "Warning: ", LogType.Warning); }

        public static void LogError(object message) { Write(message, "Error: ", LogType.Error); }

        private static void Write(object message, string prefix, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, "", type);
        }
    }
}
