// Stand-in for the Unity engine: Debug (log lines to standard output, drawing helpers draw nothing).
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        static readonly Logger s_Logger = new Logger();
        static readonly object s_Lock = new object();

        public static ILogger unityLogger { get { return s_Logger; } }
        /// <summary>
        /// Fixed at true here, whereas Unity reports false in a release (non-development) player
        /// build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(LogType type, object message, string stack, string suffix = null)
        {
            if (!s_Logger.logEnabled) return;
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : "[" + type + "] ";
            lock (s_Lock) Console.WriteLine(prefix + (text + suffix).Replace("\r\n", " | ").Replace("\n", " | "));
            Application.RaiseLog(text, stack ?? "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message, null); }
        /// <summary>
        /// The context object is dropped here and in every other overload that takes one; Unity
        /// uses it to highlight that object in the editor when the message is selected.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }

        /// <summary>One line: the exception's type and message, then its stack after " | ".</summary>
        public static void LogException(Exception exception)
        {
            if (exception == null) { Write(LogType.Exception, "Null", ""); return; }
            string stack = exception.StackTrace ?? "";
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, stack, stack.Length > 0 ? " | " + stack.Trim() : null);
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
