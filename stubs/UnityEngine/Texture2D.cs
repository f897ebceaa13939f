// Stand-in for UnityEngine.Texture2D.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
