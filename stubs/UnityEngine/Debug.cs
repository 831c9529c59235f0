// Stands in for UnityEngine.Debug: messages go to the console and never throw.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object message)
        {
            try
            {
                Console.WriteLine(kind + (message == null ? "Null" : message.ToString()));
            }
            catch (Exception)
            {
            }
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write("", SafeFormat(format, args));
        }

        static string SafeFormat(string format, object[] args)
        {
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                // A malformed format is logged as written; Unity's LogFormat throws the
                // FormatException instead.
                return format;
            }
        }
    }
}
