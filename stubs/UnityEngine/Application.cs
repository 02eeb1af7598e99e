// Stands in for Unity's Application: LoadLevel asks the host for the scene (Engine.SceneLoader) at the
// end of the frame; OpenURL and Quit are printed, and Quit is recorded (Engine.QuitRequested);
// persistentDataPath is the PlayerPrefs folder; the log callback gets every Debug line.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;

        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string unityVersion { get { return "4.3.4f1"; } }
        public static int targetFrameRate = -1;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(PlayerPrefs.Folder);
                return PlayerPrefs.Folder;
            }
        }

        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application.OpenURL] " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
            Console.WriteLine("[Application.Quit]");
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }
    }
}
