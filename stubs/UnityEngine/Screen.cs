// Stand-in for UnityEngine.Screen: a fixed 1280x720 window.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

		/// <summary>
		/// The fullscreen argument is ignored here, while Unity applies it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
