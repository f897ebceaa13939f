// Stand-in for UnityEngine.AnimationInfo: a playing clip and its weight.
namespace UnityEngine
{
	public struct AnimationInfo
	{
		public AnimationClip clip { get; set; }
		public float weight { get; set; }
	}
}
