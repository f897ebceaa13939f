// Stand-in for UnityEngine.Debug: writes to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object s_lock = new object();

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			// Only exceptions carry a stack trace here; Unity also traces ordinary log messages.
			string stack = type == LogType.Exception && message is Exception e ? e.StackTrace ?? "" : "";
			lock (s_lock)
			{
				(type == LogType.Log ? Console.Out : Console.Error).WriteLine(type == LogType.Log ? text : type + ": " + text);
			}
			Application.RaiseLog(text, stack, type);
		}
	}
}
