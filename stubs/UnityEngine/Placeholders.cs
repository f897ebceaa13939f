// Stand-in engine core: what a placeholder gives in place of the art: the fields and lists a prefab's art sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

// NGUI's stand-in gives its placeholder widgets what their art would (sprites, draw calls, materials).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("NGUI")]

namespace UnityEngine
{
	internal static class Placeholders
	{
		// Entries a list or array that the art fills holds in a placeholder.
		internal const int ListLength = 8;

		[ThreadStatic] static HashSet<Type> s_filling;

		// The stand-ins' own types (engine, NGUI, plug-ins): their fields are left as the code and the stand-in set them,
		// but those a stand-in marks [SerializeField] as the art's (a progress bar's foreground widget).
		static bool IsStandIn(Type t)
		{
			string n = t.Assembly.GetName().Name;
			return n == "UnityEngine" || n == "NGUI" || n == "Plugins";
		}

		static bool IsArt(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		static object Part(Transform parent, string name, Type type)
		{
			Transform child = parent.Find(name);
			return type == typeof(GameObject) ? child.gameObject : (object)child.GetComponent(type);
		}

		// A component made in a placeholder tree, before it wakes: each empty field that the art sets (public or
		// [SerializeField], of type GameObject or a component) gets the placeholder child named after the field, and
		// each empty list or array of art objects gets children named after the field and their index. A component
		// type already being filled further up leaves its fields empty, so a type that holds itself does not recurse.
		internal static void SetArtFields(Component c)
		{
			Type type = c.GetType();
			if (s_filling == null) s_filling = new HashSet<Type>();
			if (!s_filling.Add(type)) return;
			try
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(flags))
					{
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeFieldAttribute), false)) continue;
						Type ft = f.FieldType;
						object value = f.GetValue(c);
						if (IsArt(ft))
						{
							if (value == null && (!IsStandIn(type) || f.IsDefined(typeof(SerializeFieldAttribute), false)))
								f.SetValue(c, Part(c.transform, f.Name, ft));
						}
						else if (ft.IsArray && IsArt(ft.GetElementType()) && IsStandIn(ft.GetElementType()))
						{
							Array a = (Array)value;
							if (a == null || a.Length == 0) a = Array.CreateInstance(ft.GetElementType(), ListLength);
							for (int i = 0; i < a.Length; i++)
								if (a.GetValue(i) == null) a.SetValue(Part(c.transform, f.Name + i, ft.GetElementType()), i);
							f.SetValue(c, a);
						}
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsArt(ft.GetGenericArguments()[0])
							&& IsStandIn(ft.GetGenericArguments()[0]))
						{
							IList list = (IList)value ?? (IList)Activator.CreateInstance(ft);
							if (list.Count == 0)
								for (int i = 0; i < ListLength; i++) list.Add(Part(c.transform, f.Name + i, ft.GetGenericArguments()[0]));
							f.SetValue(c, list);
						}
					}
				}
			}
			finally
			{
				s_filling.Remove(type);
			}
		}

		// A blank placeholder asked for the art parts of a kind that it holds none of: children of that kind, as many
		// as a list the art fills.
		internal static void MakeParts(GameObject go, Type type)
		{
			if (!go.m_placeholder || go.transform.m_children.Count > 0 || !IsStandIn(type) || type.IsAbstract
				|| !typeof(Component).IsAssignableFrom(type))
				return;
			for (int i = 0; i < ListLength; i++)
			{
				Transform part = Engine.NewPlaceholderChild(go.transform, type.Name + i);
				part.GetComponent(type);
				part.m_gameObject.m_unnamedPart = true;
			}
		}
	}
}
