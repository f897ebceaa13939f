// Stand-in for UnityEngine.LayerMask.
namespace UnityEngine
{
	public struct LayerMask
	{
		int m_mask;

		public static implicit operator int(LayerMask mask) { return mask.m_mask; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { m_mask = mask }; }

		/// <summary>
		/// Gives -1 for every name, unlike Unity, which gives a defined layer's index.
		/// </summary>
		public static int NameToLayer(string layerName) { return -1; }
	}
}
