// Stand-in for UnityEngine.GameObject: a named node holding components, found by name and path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_placeholder;
		internal bool m_unnamedPart;
		internal bool m_asset;
		internal bool m_keepOnLoad;
		readonly Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_asset = asset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!asset) Engine.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, where Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed || m_asset || !m_activeSelf) return false;
				Transform p = m_transform.m_parent;
				return p == null || p.m_gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool before = activeInHierarchy;
			m_activeSelf = value;
			bool after = activeInHierarchy;
			if (after && !before) Engine.Activate(this);
			else if (before && !after) Engine.Deactivate(this);
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public bool CompareTag(string tag) { return this.tag == tag; }

		internal bool InPlaceholderTree
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (t.m_gameObject.m_placeholder) return true;
				return false;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return AddComponent(componentType, false); }
		// art: the component is the art's, made on demand in a placeholder tree, with the fields the art sets.
		Component AddComponent(Type componentType, bool art)
		{
			foreach (RequireComponentAttribute r in componentType.GetCustomAttributes(typeof(RequireComponentAttribute), true))
				if (GetComponents(r.m_type).Length == 0) AddComponent(r.m_type, art);
			Component c = Engine.CreateComponent(this, componentType);
			if (art) Placeholders.SetArtFields(c);
			Engine.WakeAndEnable(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			// In a placeholder tree a missing concrete component is made on the spot and returned,
			// where Unity returns null.
			if (InPlaceholderTree && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				return AddComponent(type, true);
			return null;
		}

		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) found.Add(c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found, true);
			if (found.Count > 0) return found[0];
			// A placeholder tree falls back to making the component here, where Unity returns
			// null.
			return InPlaceholderTree ? GetComponent(type) : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found, false);
			// Unity returns an empty array when nothing matches; this stub first calls
			// Placeholders.MakeParts and searches again.
			if (found.Count == 0)
			{
				Placeholders.MakeParts(this, type);
				Collect(type, includeInactive, found, false);
			}
			return found.ToArray();
		}

		void Collect(Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy && !(m_asset && m_activeSelf)) return;
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
				{
					found.Add(c);
					if (firstOnly) return;
				}
			}
			foreach (Transform child in m_transform.m_children.ToArray())
			{
				child.m_gameObject.Collect(type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			// Components on inactive objects are found here too, where Unity's
			// GetComponentInParent passes over inactive objects by default.
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				foreach (Component c in t.m_gameObject.m_components)
					if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			}
			return null;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed && Messages.Has(c, methodName))
				{
					received = true;
					Messages.Call(c, methodName, value, false);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			int first = rooted ? 1 : 0;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.m_transform;
				int i = parts.Length - 2;
				for (; i >= first; i--)
				{
					t = t.m_parent;
					if (t == null || t.m_gameObject.name != parts[i]) break;
				}
				if (i < first && (!rooted || t.m_parent == null)) return go;
			}
			return null;
		}
	}
}
