// Stand-in for UnityEngine.CombineInstance: a mesh and where it stands.
namespace UnityEngine
{
	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}
}
