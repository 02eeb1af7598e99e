// Stands in for Unity's Debug: the log goes to standard output (warnings and errors prefixed) and to
// the callback registered with Application.RegisterLogCallback. DrawRay draws nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static bool inCallback;

        public static void Log(object message)
        {
            Write(message, LogType.Log, "");
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning, "");
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, "");
        }

        /// <summary>
        /// The context object is ignored; in Unity it only marks which object the message points at
        /// in the Editor.
        /// </summary>
        public static void LogError(object message, Object context)
        {
            Write(message, LogType.Error, "");
        }

        internal static void LogException(Exception e)
        {
            Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace ?? "");
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        private static void Write(object message, LogType type, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Warning ? "Warning: " : type == LogType.Error ? "Error: " : type == LogType.Exception ? "Exception: " : "";
            Console.WriteLine(prefix + text + (stackTrace == "" ? "" : Environment.NewLine + stackTrace));
            if (Application.logCallback == null || inCallback)
                return;
            inCallback = true;
            try
            {
                Application.logCallback(text, stackTrace, type);
            }
            finally
            {
                inCallback = false;
            }
        }
    }
}
