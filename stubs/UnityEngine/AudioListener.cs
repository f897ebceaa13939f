// Stand-in for UnityEngine.AudioListener: keeps the volume; nothing is heard.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
