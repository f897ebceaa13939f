// Stand-in for UnityEngine.AnimationClip: art, a name only.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}
}
