// Stand-in for UnityEngine.Mesh: keeps its arrays; nothing is drawn.
namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];

		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = value; } }
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];

		/// <summary>
		/// Does nothing here, unlike Unity, which fills this mesh from the given meshes.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { }
	}
}
