// Stand-in for UnityEngine.Shader: a name only; nothing is drawn, so none is supported.
namespace UnityEngine
{
	public class Shader : Object
	{
		public bool isSupported { get { return false; } }

		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
