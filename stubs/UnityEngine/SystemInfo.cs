// Stand-in for UnityEngine.SystemInfo.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		/// <summary>
		/// This stub always gives false, while Unity reports the device's support.
		/// </summary>
		public static bool supportsImageEffects { get { return false; } }
	}
}
