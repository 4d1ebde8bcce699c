// Stand-in for the Unity engine (UnityEngine): Debug logs to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception)
        {
            EngineLoop.LoggedExceptions.Add(exception);
            Console.WriteLine("Exception: " + exception);
        }
    }
}

namespace UnityEngine.Assertions
{
    // Kept so that src's "using UnityEngine.Assertions;" resolves; nothing calls it.
    public static class Assert
    {
    }
}
