// Stand-in for UnityEngine.Ray.
namespace UnityEngine
{
	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

		public Vector3 origin { get; set; }
		/// <summary>
		/// The setter stores the direction as given, unlike Unity's, which normalizes it.
		/// </summary>
		public Vector3 direction { get; set; }
	}
}
