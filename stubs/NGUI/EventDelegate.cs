// Stand-in for NGUI's EventDelegate: a callback or a named method on a MonoBehaviour, run from lists.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Add appends a callback that is already in the list again, where NGUI's returns the existing
/// entry; a null list throws here, where NGUI's logs a warning and returns null. Set goes through
/// Add, so the same holds for it.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		object mValue;
		bool mHasValue;

		public Parameter() { }
		public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }
		public Parameter(object val) { mValue = val; mHasValue = true; }

		public object value
		{
			get
			{
				if (mHasValue) return mValue;
				if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
				Type t = obj.GetType();
				PropertyInfo p = t.GetProperty(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (p != null) return p.GetValue(obj, null);
				FieldInfo f = t.GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				return f != null ? f.GetValue(obj) : null;
			}
		}
	}

	public bool oneShot;
	Callback mCallback;
	MonoBehaviour mTarget;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		for (Type t = target != null ? target.GetType() : null; t != null && mMethod == null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == methodName) { mMethod = m; break; }
		if (mMethod != null)
		{
			int n = mMethod.GetParameters().Length;
			mParameters = new Parameter[n];
			for (int i = 0; i < n; i++) mParameters[i] = new Parameter();
		}
	}

	public Parameter[] parameters { get { return mParameters; } }

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null || mMethod == null) return false;
		ParameterInfo[] infos = mMethod.GetParameters();
		object[] args = new object[infos.Length];
		for (int i = 0; i < infos.Length; i++)
			args[i] = Convert(mParameters[i].value, infos[i].ParameterType);
		mMethod.Invoke(mTarget, args);
		return true;
	}

	static object Convert(object v, Type type)
	{
		if (v == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
		if (type.IsInstanceOfType(v)) return v;
		if (typeof(Component).IsAssignableFrom(type))
		{
			if (v is GameObject) return ((GameObject)v).GetComponent(type);
			if (v is Component) return ((Component)v).GetComponent(type);
		}
		if (type == typeof(GameObject) && v is Component) return ((Component)v).gameObject;
		if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(v, type);
		return v;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del != null && del.oneShot) { list.RemoveAt(i); continue; }
			i++;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}
}
