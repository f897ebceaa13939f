// Stand-in for UnityEngine.AnimationState: a clip's playback settings.
namespace UnityEngine
{
	public class AnimationState
	{
		public string name { get; set; }
		public float speed { get; set; } = 1f;
	}
}
