// Stand-in for UnityEngine.Renderer: keeps its materials and order; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = value ?? new Material[0]; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
		}
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}
}
