// Stand-in for UnityEngine.Bounds: an axis-aligned box.
namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_center;
		Vector3 m_extents;

		public Bounds(Vector3 center, Vector3 size) { m_center = center; m_extents = size * 0.5f; }

		public Vector3 center { get { return m_center; } set { m_center = value; } }
		public Vector3 size { get { return m_extents * 2f; } set { m_extents = value * 0.5f; } }
		public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
		public Vector3 min { get { return m_center - m_extents; } }
		public Vector3 max { get { return m_center + m_extents; } }
	}
}
