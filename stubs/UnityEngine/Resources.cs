// Stand-in for UnityEngine.Resources: loads from the folder Resources under Application.dataPath.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		static string Folder { get { return System.IO.Path.Combine(Application.dataPath, "Resources"); } }

		public static Object Load(string path) { return Assets.Load(Folder, path, null); }
		public static Object Load(string path, Type systemTypeInstance) { return Assets.Load(Folder, path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return (T)Assets.Load(Folder, path, typeof(T)); }

		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			string path = assetPath.StartsWith("Assets/") ? assetPath.Substring(7) : assetPath;
			return Assets.Load(Application.dataPath, path, type);
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			// Inactive scene objects are skipped here, unlike Unity, which returns them too.
			Object[] scene = Object.FindObjectsOfType(type), loaded = Assets.Loaded(type);
			Object[] all = new Object[scene.Length + loaded.Length];
			scene.CopyTo(all, 0);
			loaded.CopyTo(all, scene.Length);
			return all;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
	}
}
