// Stands in for part of the Unity engine: Debug (the log, printed to the console) and LogType.
using System;

namespace UnityEngine
{
    // The kinds of log message; the game only names the type.
    public enum LogType
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(string.Format(format, args));
        }
    }
}
