// Stand-in engine core: loads assets from folders; text is a file, a sound or an image an empty file of its kind, anything else is a blank placeholder
// (with what a prefab's note gives: its layer, collider, scripts and children).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	internal static class Assets
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
		static readonly string[] s_soundExtensions = { ".ogg", ".wav", ".mp3" };
		static readonly string[] s_imageExtensions = { ".png", ".jpg", ".tga", ".exr" };

		internal static string FindFile(string folder, string name)
		{
			string path = Path.Combine(folder, name);
			if (File.Exists(path)) return path;
			string dir = Path.GetDirectoryName(path);
			if (!Directory.Exists(dir)) return null;
			string bare = Path.GetFileName(path);
			foreach (string f in Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileNameWithoutExtension(f), bare, StringComparison.OrdinalIgnoreCase)) return f;
			return null;
		}

		internal static Object Load(string folder, string name, Type type)
		{
			if (type == null) type = typeof(Object);
			string key = Path.Combine(folder, name) + "|" + type.FullName;
			lock (s_cache)
			{
				if (s_cache.TryGetValue(key, out Object cached) && cached) return cached;
				Object asset = Make(folder, name, type);
				if (asset != null) s_cache[key] = asset;
				return asset;
			}
		}

		static Object Make(string folder, string name, Type type)
		{
			string assetName = Path.GetFileNameWithoutExtension(name.Replace('\\', '/').TrimEnd('/'));
			if (type == typeof(AudioClip) || type == typeof(Object))
			{
				// A sound is art too: an empty file with a sound's extension stands for it.
				string file = FindFile(folder, name);
				if (file != null && Array.IndexOf(s_soundExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
					return new AudioClip { name = assetName };
			}
			if (type == typeof(Texture2D) || type == typeof(Object))
			{
				// So is an image: an empty file with an image's extension stands for it.
				string file = FindFile(folder, name);
				if (file != null && Array.IndexOf(s_imageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
					return new Texture2D { name = assetName };
			}
			string note = FindFile(folder, name);
			if (note != null && Path.GetExtension(note) != ".prefab") note = null;
			if ((type == typeof(TextAsset) || type == typeof(Object)) && note == null)
			{
				string file = FindFile(folder, name);
				if (file != null) return new TextAsset(assetName, File.ReadAllBytes(file));
				if (type == typeof(TextAsset)) return null;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(assetName, true);
				go.m_placeholder = true;
				if (note != null) TakeNote(go, note);
				return type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object art = (Object)Activator.CreateInstance(type, true);
			art.name = assetName;
			return art;
		}

		// A prefab's note (name.prefab beside it) gives what of its art the engine's physics and the code's checks read, one
		// line each: "layer 10", "BoxCollider cx cy cz sx sy sz" (its centre and size), "component Name" (a script the
		// prefab holds with none of its fields set), "child Name" (a child that the code finds by going through them);
		// "in Path" before any of these gives it of the child at that path.
		static void TakeNote(GameObject go, string file) { TakeNote(go, File.ReadAllLines(file)); }

		static void TakeNote(GameObject go, string[] lines)
		{
			foreach (string line in lines)
			{
				string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length > 2 && w[0] == "in") TakeNote(go.transform.Find(w[1]).gameObject, new[] { string.Join(' ', w[2..]) });
				else if (w.Length == 2 && w[0] == "layer") go.layer = int.Parse(w[1]);
				else if (w.Length == 2 && w[0] == "child") go.transform.Find(w[1]);
				else if (w.Length == 2 && w[0] == "component")
				{
					foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
						if (a.GetType(w[1]) is Type t) { go.AddComponent(t); break; }
				}
				else if (w.Length == 7 && w[0] == "BoxCollider")
				{
					float[] v = Array.ConvertAll(w[1..], x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
					BoxCollider box = go.GetComponent<BoxCollider>();
					box.center = new Vector3(v[0], v[1], v[2]);
					box.size = new Vector3(v[3], v[4], v[5]);
				}
			}
		}

		internal static Object[] Loaded(Type type)
		{
			List<Object> found = new List<Object>();
			lock (s_cache)
				foreach (Object o in s_cache.Values)
					if (type.IsInstanceOfType(o) && o) found.Add(o);
			return found.ToArray();
		}

		internal static void Reset() { lock (s_cache) s_cache.Clear(); }
	}
}
