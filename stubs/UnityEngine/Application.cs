// Stand-in for UnityEngine.Application and UnityEngine.LogType (Unity engine): frame rate setting, the data folder
// (settable: env GAME_DATA_PATH, else <LocalApplicationData>/Game) and the log event raised by Debug.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>Only stored: the player loop runs fixed frames of EngineLoop.FrameTime.</summary>
        public static int targetFrameRate { get; set; } = -1;

        private static string s_PersistentDataPath = DefaultDataPath();

        /// <summary>The setter is not Unity: a run (a test) picks its data folder.</summary>
        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
            set { s_PersistentDataPath = value; }
        }

        /// <summary>Not Unity: Debug raises logMessageReceived through this.</summary>
        public static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback callback = logMessageReceived;
            if (callback != null)
                callback(condition, stackTrace, type);
        }

        private static string DefaultDataPath()
        {
            string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
            return path;
        }
    }
}
