// Stand-in for UnityEngine.Transform: position, rotation and scale composed through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
				return m_parent == null ? local : m_parent.localToWorldMatrix * local;
			}
		}
		public Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool before = m_gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool after = m_gameObject.activeInHierarchy;
			if (after && !before) Engine.Activate(m_gameObject);
			else if (before && !after) Engine.Deactivate(m_gameObject);
		}

		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public int GetChildCount() { return m_children.Count; }
		public Transform GetChild(int index)
		{
			// In a placeholder tree the children the art holds are made on demand, as Find makes them.
			while (index >= m_children.Count && m_gameObject.InPlaceholderTree) Engine.NewPlaceholderChild(this, "GameObject");
			return m_children[index];
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.m_gameObject.name == part) { next = c; break; }
				if (next == null)
					foreach (Transform c in t.m_children)
						if (c.m_gameObject.m_unnamedPart) { next = c; c.m_gameObject.m_unnamedPart = false; c.m_gameObject.name = part; break; }
				if (next == null)
				{
					if (!t.m_gameObject.InPlaceholderTree) return null;
					// A child made by name goes first: the art holds a list's template as child 0, which the code keeps while
					// it clears the rows after it and copies (the recharge gifts' "bottom", looked up after "Mid").
					next = Engine.NewPlaceholderChild(t, part);
					next.SetAsFirstSibling();
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.m_children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (m_parent == null) return;
			List<Transform> list = m_parent.m_children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
	}
}
