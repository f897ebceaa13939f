// Stand-in for UnityEngine.AudioClip: art, never played; an empty sound file in a bundle stands for one.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
