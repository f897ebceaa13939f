// Stand-in for UnityEngine.LineRenderer: keeps its points and colours; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		readonly List<Vector3> m_points = new List<Vector3>();

		Color m_startColor = Color.white, m_endColor = Color.white;

		public void SetColors(Color start, Color end) { m_startColor = start; m_endColor = end; }
		void SetVertexCount(int count)
		{
			while (m_points.Count < count) m_points.Add(Vector3.zero);
			if (m_points.Count > count) m_points.RemoveRange(count, m_points.Count - count);
		}
		public void SetPosition(int index, Vector3 position)
		{
			// Grows the point list to fit the index, unlike Unity, which rejects an index past the
			// vertex count.
			if (index >= m_points.Count) SetVertexCount(index + 1);
			m_points[index] = position;
		}
	}
}
