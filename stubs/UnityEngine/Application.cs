// Stand-in for UnityEngine.Application: paths under PlayerLoop.DataRoot, quit request, log callback.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback s_logCallback;

		static string Folder(params string[] parts)
		{
			string path = Path.Combine(PlayerLoop.DataRoot, Path.Combine(parts));
			Directory.CreateDirectory(path);
			return path.Replace('\\', '/');
		}

		public static string dataPath { get { return Folder("Data"); } }
		public static string persistentDataPath { get { return Folder("Persistent"); } }

		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Unity reads the device's network here; this stub keeps a settable value.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static void Quit() { PlayerLoop.QuitRequested = true; }

		public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }
		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback cb = s_logCallback;
			if (cb != null && Engine.OnFrameThread) cb(condition, stackTrace, type);
		}

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		/// <summary>
		/// Loads no level here, unlike Unity, which loads it in the background.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return new AsyncOperation(true); }

		internal static void Reset() { s_logCallback = null; }
	}
}
