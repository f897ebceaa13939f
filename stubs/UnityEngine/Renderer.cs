// Stand-in for UnityEngine.Renderer: keeps its materials and order (a placeholder's has a blank one); nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];

		// A placeholder's renderer has the blank material that its art would give it.
		Material[] Materials
		{
			get
			{
				if (m_materials.Length == 0 && m_gameObject.InPlaceholderTree) m_materials = new[] { new Material { name = name } };
				return m_materials;
			}
		}

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material[] sharedMaterials { get { return (Material[])Materials.Clone(); } set { m_materials = value ?? new Material[0]; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material sharedMaterial
		{
			get { return Materials.Length > 0 ? m_materials[0] : null; }
			set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
		}
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}
}
