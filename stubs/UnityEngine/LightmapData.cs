// Stand-in for UnityEngine.LightmapData: keeps its texture.
namespace UnityEngine
{
	public class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}
}
