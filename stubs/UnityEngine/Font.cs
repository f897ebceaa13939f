// Stand-in for UnityEngine.Font: a name only.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
