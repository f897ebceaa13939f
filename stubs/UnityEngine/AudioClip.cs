// Stand-in for UnityEngine.AudioClip: art, never loaded.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
