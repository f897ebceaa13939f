// Stand-in for UnityEngine.ParticleSystem: keeps its settings; nothing is simulated, so it is never alive.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;

		public void Clear(bool withChildren) { }
		public bool IsAlive() { return false; }
	}
}
