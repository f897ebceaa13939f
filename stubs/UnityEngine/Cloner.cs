// Stand-in engine core: Instantiate as a deep copy of a GameObject tree, with its components' fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Transform TransformOf(Object o)
		{
			if (o is GameObject go) return go.transform;
			return o is Component c ? c.transform : null;
		}

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(original, null) || original.m_destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.m_gameObject;
			if (source == null)
			{
				Object copy = original.CloneObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
			root.name = source.name + "(Clone)";
			root.m_activeSelf = false;
			if (parent != null) root.transform.SetParent(parent, worldPositionStays);
			root.SetActive(source.m_activeSelf);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.m_activeSelf = false;
			dst.m_placeholder = src.m_placeholder || src.InPlaceholderTree;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			map[st] = dt;
			foreach (Component c in src.m_components)
				if (!(c is Transform) && !c.m_destroyed) map[c] = Engine.CreateComponent(dst, c.GetType());
			foreach (Transform child in st.m_children)
			{
				GameObject copy = CopyTree(child.m_gameObject, map);
				copy.transform.m_parent = dt;
				dt.m_children.Add(copy.transform);
			}
			dst.m_activeSelf = src.m_activeSelf;
			return dst;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).m_enabled = sb.m_enabled;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(flags))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					Type ft = f.FieldType;
					object value = f.GetValue(src);
					bool serialized = !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute), false));
					// Value-type, string and Object-reference fields are copied here even when
					// private and not serialized, where Unity's Instantiate copies only serialized
					// fields and leaves the rest as a fresh instance has them.
					if (ft.IsValueType || ft == typeof(string)) f.SetValue(dst, value);
					else if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(dst, Remap(value, map));
					else if (serialized && (value is Array || value is IList && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || IsSerializable(ft)))
						f.SetValue(dst, Copy(value, map));
				}
			}
		}

		// A class of the project's or a stand-in's marked [Serializable] is kept by value, as the engine serializes it.
		static bool IsSerializable(Type t)
		{
			return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly
				&& !typeof(Delegate).IsAssignableFrom(t);
		}

		// A serialized value for the copy: references into the copied tree point at the copy, inside arrays, lists,
		// serializable classes and delegates too.
		static object Copy(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return Remap(o, map);
				case Array a:
					Array array = (Array)a.Clone();
					for (int i = 0; i < array.Length; i++) array.SetValue(Copy(array.GetValue(i), map), i);
					return array;
				// Delegates are copied with their targets in the tree remapped, though Unity does
				// not serialize delegates and leaves such fields unset.
				case Delegate d:
					Delegate result = null;
					foreach (Delegate one in d.GetInvocationList())
						result = Delegate.Combine(result, one.Target is Object t && map.TryGetValue(t, out Object to)
							? Delegate.CreateDelegate(one.GetType(), to, one.Method) : one);
					return result;
			}
			Type type = value.GetType();
			if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(Copy(item, map));
				return copy;
			}
			if (!IsSerializable(type)) return value;
			object clone = s_memberwiseClone.Invoke(value, null);
			// All fields of a serializable class are copied here, private and non-serialized ones
			// too, unlike Unity, which copies only its serialized fields.
			for (Type t = type; t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) f.SetValue(clone, Copy(f.GetValue(value), map));
			return clone;
		}

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
		}
	}
}
