// Stand-in for UnityEngine.Rigidbody: keeps its settings; nothing is simulated.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
	}
}
