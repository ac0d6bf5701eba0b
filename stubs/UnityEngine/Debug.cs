// Stand-in for UnityEngine.Debug (Unity engine): log messages, written to standard error while
// Debug.unityLogger.logEnabled is true.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly UnityLogger s_Logger = new UnityLogger();

        public static ILogger unityLogger
        {
            get { return s_Logger; }
        }

        public static void Log(object message)
        {
            Write(null, message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(null, string.Format(format, args));
        }

        internal static void ResetLogger()
        {
            s_Logger.logEnabled = true;
        }

        private static void Write(string prefix, object message)
        {
            if (!s_Logger.logEnabled)
            {
                return;
            }
            // Warnings and errors differ here only by text prefixes on standard error, while Unity
            // tags each message with a LogType instead.
            Console.Error.WriteLine((prefix ?? string.Empty) + (message == null ? "Null" : message.ToString()));
        }
    }
}
