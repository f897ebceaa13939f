// Stand-in for UnityEngine.LightmapSettings: keeps the lightmaps set.
namespace UnityEngine
{
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}
}
