// Stand-in for UnityEngine.Graphics: nothing is drawn.
namespace UnityEngine
{
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}
}
