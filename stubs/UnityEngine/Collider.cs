// Stand-in for UnityEngine.Collider: keeps its values; nothing is simulated.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
}
