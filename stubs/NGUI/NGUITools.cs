// Stand-in for NGUI's NGUITools: the helpers the game calls, plus lookups the other stand-ins share.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	// A flat box collider the size of the object's widget (empty with no widget), so it can be clicked.
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = Existing<BoxCollider>(go);
		if (box == null) box = go.AddComponent<BoxCollider>();
		UIWidget w = Existing<UIWidget>(go);
		if (w != null)
		{
			Vector3[] c = w.localCorners;
			box.center = (c[0] + c[2]) * 0.5f;
			box.size = new Vector3(w.width, w.height, 0f);
		}
		else box.size = Vector3.zero; // no widget to size it by
		return box;
	}

	// The component if the object has one; unlike GetComponent, never adds one to a placeholder.
	internal static T Existing<T>(GameObject go) where T : Component
	{
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : null;
	}

	// Bounds of the active widgets under content, in relativeTo's space; false if there are none.
	internal static bool CalculateBounds(Transform relativeTo, Transform content, out Vector3 min, out Vector3 max)
	{
		min = Vector3.zero;
		max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			foreach (Vector3 c in w.localCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(c));
				min = any ? Vector3.Min(min, p) : p;
				max = any ? Vector3.Max(max, p) : p;
				any = true;
			}
		}
		return any;
	}
}
