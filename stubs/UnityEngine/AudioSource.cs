// Stand-in for UnityEngine.AudioSource: keeps its values; nothing is played.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public AudioRolloffMode rolloffMode { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Plays until Stop; in Unity unlooped clips end.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
}
