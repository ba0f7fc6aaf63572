// Stand-in for Unity's engine: Debug, logging to the console (written from its callers in src/). Draws nothing.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Log writes to standard output and the rest to standard error with a text prefix, where Unity
    /// sends each message to its own console tagged with a log type.
    /// </summary>
    public class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + (message ?? "Null"));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + (message ?? "Null"));
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}
