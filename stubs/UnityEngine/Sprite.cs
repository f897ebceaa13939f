// Stand-in for UnityEngine.Sprite: a part of a texture; art, nothing is drawn.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, name = texture == null ? "" : texture.name };
		}
	}
}
