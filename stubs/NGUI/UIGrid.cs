// Stand-in for NGUI's UIGrid: places its active children in cells, in rows or columns.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	void Start() { Reposition(); }

	void Update() { if (repositionNow) Reposition(); }

	/// <summary>
	/// No sorting, pivot or onReposition callback as in NGUI; children go in sibling order from the
	/// grid's origin.
	/// </summary>
	public void Reposition()
	{
		repositionNow = false;
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			Vector3 pos = t.localPosition;
			if (arrangement == Arrangement.Horizontal) { pos.x = cellWidth * x; pos.y = -cellHeight * y; }
			else { pos.x = cellWidth * y; pos.y = -cellHeight * x; }
			t.localPosition = pos;
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
