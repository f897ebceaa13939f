// Stand-in for UnityEngine.Material: keeps its shader, values and textures.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, object> p in source.m_values) m_values[p.Key] = p.Value;
		}

		public Shader shader { get; set; }
		/// <summary>
		/// Reads -1 until set, unlike Unity, which reads the shader's queue.
		/// </summary>
		public int renderQueue { get; set; } = -1;

		public void SetFloat(string name, float value) { m_values[name] = value; }
		public void SetTexture(string name, Texture value) { m_values[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { m_values[name + "_ST_offset"] = value; }
		public void SetTextureScale(string name, Vector2 value) { m_values[name + "_ST_scale"] = value; }
	}
}
