// Stand-in for the UnityEngine engine API (not the real engine): Debug, one console line per message.
using System;

namespace UnityEngine
{
    /// <summary>Writes each message as one line to Console.Out ("Warning: " / "Error: " prefixes); draws nothing.</summary>
    public static class Debug
    {
        static void Write(string prefix, object message) => Console.Out.WriteLine(prefix + (message?.ToString() ?? "Null"));

        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
