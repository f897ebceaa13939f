/// <summary>
/// Base of Log: its nested Log lets callers write Log.Log.E(...), the same calls under the class's name.
/// </summary>
public class LogBase
{
    public static class Log
    {
        public static void W(string format, params object[] args) { global::Log.W(format, args); }
        public static void E(string format, params object[] args) { global::Log.E(format, args); }
        public static void DTag(string tag, string format, params object[] args) { global::Log.DTag(tag, format, args); }
        public static void ETag(string tag, string format, params object[] args) { global::Log.ETag(tag, format, args); }
    }
}
