// Stand-in for UnityEngine.Object: name, instance id, null-when-destroyed, Destroy and Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		int m_id = System.Threading.Interlocked.Increment(ref s_nextId);
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public HideFlags hideFlags { get; set; }

		internal Object CloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_id = System.Threading.Interlocked.Increment(ref s_nextId);
			return copy;
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_destroyed); }
		public override int GetHashCode() { return m_id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a)) return IsNull(b);
			return !IsNull(b) && ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		/// <summary>
		/// The flag is ignored here, unlike Unity, which refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
			if (go != null) go.m_keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Cloner.Clone(original, null, false);
			Transform t = Cloner.TransformOf(copy);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { found.Add(go); continue; }
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
