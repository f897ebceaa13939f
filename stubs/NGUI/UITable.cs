// Stand-in for NGUI's UITable: places its active children in columns sized to their widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public int columns;
	public Vector2 padding = Vector2.zero;
	public Sorting sorting = Sorting.None;
	public bool repositionNow;

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}

	void Start() { Reposition(); }

	void LateUpdate() { if (repositionNow) Reposition(); }

	// Each column is as wide as its widest child and each row as tall as its tallest, with
	// padding on every side of a cell; the table grows right and down.
	public void Reposition()
	{
		repositionNow = false;
		List<Transform> children = GetChildList();
		int n = children.Count, cols = columns > 0 ? columns : Mathf.Max(n, 1);
		Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
		float[] colW = new float[cols], rowH = new float[(n + cols - 1) / cols];
		for (int i = 0; i < n; i++)
		{
			NGUITools.CalculateBounds(children[i], children[i], out mins[i], out maxs[i]);
			colW[i % cols] = Mathf.Max(colW[i % cols], maxs[i].x - mins[i].x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], maxs[i].y - mins[i].y);
		}
		float y = 0f;
		for (int r = 0, i = 0; r < rowH.Length; r++)
		{
			float x = 0f;
			for (int c = 0; c < cols && i < n; c++, i++)
			{
				Vector3 pos = children[i].localPosition;
				pos.x = x + padding.x - mins[i].x;
				pos.y = -(y + padding.y) - maxs[i].y;
				children[i].localPosition = pos;
				x += colW[c] + padding.x * 2f;
			}
			y += rowH[r] + padding.y * 2f;
		}
	}
}
