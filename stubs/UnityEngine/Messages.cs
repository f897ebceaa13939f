// Stand-in engine core: calls a script's message method (Awake, Update, Invoke targets…) by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Find(Type type, string name)
		{
			lock (s_cache)
			{
				if (s_cache.TryGetValue((type, name), out MethodInfo m)) return m;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(flags))
						if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters)
						{
							m = mi;
							if (mi.GetParameters().Length == 0) break;
						}
				s_cache[(type, name)] = m;
				return m;
			}
		}

		internal static bool Has(Component c, string name) { return Find(c.GetType(), name) != null; }

		internal static object Call(Component c, string name, object arg, bool reportMissing)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null)
			{
				if (reportMissing) Debug.LogError("Method " + name + " not found on " + c.GetType().Name);
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try
			{
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}
	}
}
