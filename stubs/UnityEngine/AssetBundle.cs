// Stand-in for UnityEngine.AssetBundle: a bundle "x.ab" is a folder of that name.
using System;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal string m_folder;

		internal static AssetBundle Open(string path)
		{
			if (!Directory.Exists(path)) return null;
			return new AssetBundle { m_folder = path, name = Path.GetFileName(path) };
		}

		public static AssetBundle CreateFromFile(string path) { return Open(path); }

		public Object Load(string name) { return LoadAsset(name, null); }
		public Object Load(string name, Type type) { return LoadAsset(name, type); }
		public Object LoadAsset(string name, Type type) { return m_destroyed ? null : Assets.Load(m_folder, name, type); }
		public Object[] LoadAll() { return LoadAll(typeof(Object)); }
		public Object[] LoadAll(Type type)
		{
			if (m_destroyed) return new Object[0];
			System.Collections.Generic.List<Object> all = new System.Collections.Generic.List<Object>();
			foreach (string f in Directory.GetFiles(m_folder))
			{
				Object o = Assets.Load(m_folder, Path.GetFileName(f), type);
				if (o != null && type.IsInstanceOfType(o)) all.Add(o);
			}
			return all.ToArray();
		}

		/// <summary>
		/// Objects already loaded are kept even when the argument is true, unlike Unity, which then
		/// destroys them.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}
}
