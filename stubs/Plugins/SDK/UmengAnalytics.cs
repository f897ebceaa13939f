// Stands in for the Umeng analytics SDK: takes its settings and reports nothing.
namespace com.umeng.unity
{
	public static class UmengAnalytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
		}

		public static void SetLatency(int latency)
		{
		}

		public static void SetLogEncryptEnabled(bool value)
		{
		}

		public static void SetLogEnabled(bool value)
		{
		}

		// No device stands behind the stand-in, so there is no device info.
		public static string GetDeviceInfo()
		{
			return null;
		}

		public static void onPause()
		{
		}

		public static void onResume()
		{
		}

		public static void onKillProcess()
		{
		}
	}
}
