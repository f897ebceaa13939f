// Host-facing control of the stand-in engine: data folder, frames, the mouse, quit, reset and the scene a level load lays out.
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static string s_dataRoot;

		public static string DataRoot
		{
			get { return s_dataRoot ?? (s_dataRoot = Path.Combine(Path.GetTempPath(), "unity-stand-in")); }
			set { s_dataRoot = value; PlayerPrefs.Reset(); Assets.Reset(); }
		}

		public static bool QuitRequested { get; internal set; }

		// The host's part in a level load: lays out the scene of the level named, once the old scene's objects are gone.
		public static System.Action<string> LayOutScene;

		public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }

		// The mouse as the device gives it: a button held or released at a screen position, read at the next frame.
		public static void Mouse(int button, bool held, Vector3 position) { Input.SetMouse(button, held, position); }

		public static void Run(float seconds, float deltaTime, bool realTime)
		{
			Stopwatch clock = Stopwatch.StartNew();
			double elapsed = 0;
			while (elapsed < seconds && !QuitRequested)
			{
				Frame(deltaTime);
				elapsed += deltaTime;
				if (!realTime) continue;
				double ahead = elapsed - clock.Elapsed.TotalSeconds;
				if (ahead > 0) Thread.Sleep((int)(ahead * 1000));
			}
		}

		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Assets.Reset();
			Application.Reset();
			QuitRequested = false;
			LayOutScene = null;
		}
	}
}
