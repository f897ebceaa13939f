// Stand-in engine core: the object registry, activation, destruction, invokes, the frame loop and level loads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly object Sync = new object();
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		static System.Threading.Thread s_frameThread;
		static string s_level;

		internal static bool OnFrameThread { get { return s_frameThread == null || s_frameThread == System.Threading.Thread.CurrentThread; } }

		internal static void Register(GameObject go) { lock (Sync) s_objects.Add(go); }

		internal static GameObject[] SceneObjects() { lock (Sync) return s_objects.ToArray(); }

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			return c;
		}

		internal static Transform NewPlaceholderChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, parent.m_gameObject.m_asset);
			go.m_placeholder = true;
			go.transform.SetParent(parent, false);
			return go.transform;
		}

		internal static void WakeAndEnable(Component c)
		{
			if (c.m_destroyed || !c.m_gameObject.activeInHierarchy) return;
			if (!c.m_awoken)
			{
				c.m_awoken = true;
				if (c is MonoBehaviour) Messages.Call(c, "Awake", null, false);
			}
			if (c is Behaviour b && b.m_enabled && !c.m_live && !c.m_destroyed && c.m_gameObject.activeInHierarchy)
			{
				c.m_live = true;
				if (c is MonoBehaviour) Messages.Call(c, "OnEnable", null, false);
			}
		}

		internal static void DisableOne(Component c)
		{
			if (!c.m_live) return;
			c.m_live = false;
			if (c is MonoBehaviour) Messages.Call(c, "OnDisable", null, false);
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray()) WakeAndEnable(c);
			foreach (Transform t in go.transform.m_children.ToArray()) Activate(t.m_gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				DisableOne(c);
				if (c is MonoBehaviour mb) Coroutines.Stop(mb, r => true);
			}
			foreach (Transform t in go.transform.m_children.ToArray()) Deactivate(t.m_gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			lock (Sync) s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is GameObject go)
			{
				Deactivate(go);
				SendDestroy(go);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				go.transform.m_parent = null;
				MarkDestroyed(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				DisableOne(c);
				if (c is MonoBehaviour mb) Coroutines.Stop(mb, r => true);
				if (c.m_awoken && c is MonoBehaviour) Messages.Call(c, "OnDestroy", null, false);
				c.m_gameObject.m_components.Remove(c);
				Forget(c);
			}
			else obj.m_destroyed = true;
		}

		static void SendDestroy(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c.m_awoken && !c.m_destroyed && c is MonoBehaviour) Messages.Call(c, "OnDestroy", null, false);
			foreach (Transform t in go.transform.m_children.ToArray()) SendDestroy(t.m_gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_destroyed = true;
			lock (Sync) s_objects.Remove(go);
			foreach (Component c in go.m_components) Forget(c);
			foreach (Transform t in go.transform.m_children) MarkDestroyed(t.m_gameObject);
		}

		static void Forget(Component c)
		{
			c.m_destroyed = true;
			if (c is MonoBehaviour mb)
			{
				Coroutines.Stop(mb, r => true);
				lock (Sync) s_invokes.RemoveAll(e => e.target == (object)mb);
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			lock (Sync) s_invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			lock (Sync) s_invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			lock (Sync) return s_invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			InvokeEntry[] due;
			lock (Sync) due = s_invokes.FindAll(e => e.time <= Time.time).ToArray();
			foreach (InvokeEntry e in due)
			{
				lock (Sync)
				{
					if (!s_invokes.Contains(e)) continue;
					// A behaviour whose destruction is due runs no more Invokes, as its destroyed self would not.
					if (s_pendingDestroy.Exists(p => p.Value <= Time.time && (p.Key == (object)e.target || p.Key is GameObject go && Below(e.target.transform, go))))
					{
						s_invokes.Remove(e);
						continue;
					}
					if (e.repeat < 0f) s_invokes.Remove(e);
					else e.time += Math.Max(e.repeat, 0.0001f);
				}
				Messages.Call(e.target, e.method, null, false);
			}
		}

		static bool Below(Transform t, GameObject go)
		{
			for (; t != null; t = t.m_parent) if (t.m_gameObject == go) return true;
			return false;
		}

		static List<MonoBehaviour> LiveBehaviours(bool started)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour mb && mb.m_live && !mb.m_destroyed && mb.m_started == started) list.Add(mb);
			return list;
		}

		static void CallAll(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour mb in list)
				if (mb.m_live && !mb.m_destroyed) Messages.Call(mb, message, null, false);
		}

		internal static void Frame(float deltaTime)
		{
			s_frameThread = System.Threading.Thread.CurrentThread;
			Time.BeginFrame(deltaTime);
			Input.BeginFrame();
			foreach (MonoBehaviour mb in LiveBehaviours(false))
			{
				if (!mb.m_live || mb.m_destroyed || mb.m_started) continue;
				mb.m_started = true;
				if (Messages.Call(mb, "Start", null, false) is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
			}
			List<MonoBehaviour> live = LiveBehaviours(true);
			// One FixedUpdate runs per frame whatever deltaTime is; Unity runs it on a fixed
			// timestep, so a frame may hold none or several.
			CallAll(live, "FixedUpdate");
			Coroutines.Step(Coroutines.Phase.Fixed);
			CallAll(live, "Update");
			RunInvokes();
			Coroutines.Step(Coroutines.Phase.Update);
			CallAll(LiveBehaviours(true), "LateUpdate");
			Coroutines.Step(Coroutines.Phase.EndOfFrame);
			KeyValuePair<Object, float>[] due;
			lock (Sync)
			{
				due = s_pendingDestroy.FindAll(p => p.Value <= Time.time).ToArray();
				s_pendingDestroy.RemoveAll(p => p.Value <= Time.time);
			}
			foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
			if (s_level != null) LoadLevel();
		}

		internal static void RequestLevel(string name) { s_level = name; }

		// A level loads at the end of the frame: the scene's objects go, but those kept with DontDestroyOnLoad, and the
		// host lays out the level's scene.
		static void LoadLevel()
		{
			string name = s_level;
			s_level = null;
			foreach (GameObject go in SceneObjects())
				if (!go.m_destroyed && go.transform.m_parent == null && !go.m_keepOnLoad) DestroyNow(go);
			PlayerLoop.LayOutScene?.Invoke(name);
		}

		internal static void SendToAll(string message, object arg)
		{
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.m_components.ToArray())
					if (c is MonoBehaviour && c.m_live && !c.m_destroyed) Messages.Call(c, message, arg, false);
		}

		internal static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (!go.m_destroyed && go.transform.m_parent == null) DestroyNow(go);
			lock (Sync)
			{
				s_objects.Clear();
				s_pendingDestroy.Clear();
				s_invokes.Clear();
			}
			s_level = null;
			Coroutines.Clear();
		}
	}
}
