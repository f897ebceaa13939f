// Stand-in for UnityEngine.MeshFilter: holds a mesh.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}
}
