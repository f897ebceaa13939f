// Stand-in for UnityEngine.RaycastHit: what a hit would report (nothing is ever hit here).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
}
