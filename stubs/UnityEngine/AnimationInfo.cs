// Stand-in for UnityEngine.AnimationInfo: a playing clip.
namespace UnityEngine
{
	public struct AnimationInfo
	{
		public AnimationClip clip { get; set; }
	}
}
