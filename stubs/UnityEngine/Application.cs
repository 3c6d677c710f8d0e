// Stand-in for the game engine: the app, the screen and the log. Output goes to the console.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;

        // The folder comes from PERSISTENT_DATA_PATH so tests and runs keep their own saves.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LaneHop");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("[URL] " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        internal static int w = 1920, h = 1080;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
    }
}
