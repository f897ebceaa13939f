// Stand-in for UnityEngine.Component: a part of a GameObject, forwarding lookups to it.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken, m_started, m_live;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public bool active { get { return m_gameObject.active; } set { m_gameObject.active = value; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public ParticleSystem particleSystem { get { return m_gameObject.GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return m_gameObject.GetComponent<Rigidbody>(); } }
		public Camera camera { get { return m_gameObject.GetComponent<Camera>(); } }

		public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
	}
}
