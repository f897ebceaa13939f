// Stand-in for UnityEngine.Time: advanced by the stand-in frame loop.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static float s_time, s_deltaTime;
		static int s_frameCount;

		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		public static int frameCount { get { return s_frameCount; } }
		public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }
		/// <summary>
		/// This stub only stores timeScale, while Unity scales time and deltaTime by it.
		/// </summary>
		public static float timeScale { get; set; } = 1f;

		internal static void BeginFrame(float dt)
		{
			s_deltaTime = dt;
			s_time += dt;
			s_frameCount++;
		}

		internal static void Reset()
		{
			s_time = 0f;
			s_deltaTime = 0f;
			s_frameCount = 0;
			timeScale = 1f;
		}
	}
}
