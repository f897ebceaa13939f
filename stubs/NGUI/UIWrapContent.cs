// Stand-in for NGUI's UIWrapContent (vertical, as the game uses it): recycles rows as the scroll view moves.
using System.Collections.Generic;
using UnityEngine;

// Rows sit one cellHeight apart; a row that leaves one end moves to the other and is filled again.
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public float cellHeight = 100f;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;
	UIPanel mPanel;
	Vector2 mLastOffset;

	List<Transform> Children()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
		return list;
	}

	bool InRange(int index) { return maxIndex <= 0 || (index >= 0 && index < maxIndex); }

	// Puts the rows back at the top, one per index from 0, and fills each.
	public void ReStart()
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (sv != null) { mPanel = sv.panel; sv.ResetPosition(); }
		List<Transform> rows = Children();
		for (int i = 0; i < rows.Count; i++)
		{
			Vector3 pos = rows[i].localPosition;
			pos.y = -i * cellHeight;
			rows[i].localPosition = pos;
			if (onInitializeItem != null && InRange(i)) onInitializeItem(rows[i].gameObject, i, i);
		}
		if (mPanel != null) mLastOffset = mPanel.clipOffset;
	}

	void LateUpdate()
	{
		if (mPanel == null || mPanel.clipOffset == mLastOffset) return;
		mLastOffset = mPanel.clipOffset;
		WrapContent();
	}

	void WrapContent()
	{
		List<Transform> rows = Children();
		float extents = cellHeight * rows.Count * 0.5f;
		Vector3 centre = new Vector3(mPanel.baseClipRegion.x + mPanel.clipOffset.x, mPanel.baseClipRegion.y + mPanel.clipOffset.y, 0f);
		centre = transform.InverseTransformPoint(mPanel.transform.TransformPoint(centre));
		for (int i = 0; i < rows.Count; i++)
		{
			Transform t = rows[i];
			float d = t.localPosition.y - centre.y;
			if (d >= -extents && d <= extents) continue;
			Vector3 pos = t.localPosition;
			pos.y += d < 0f ? extents * 2f : -extents * 2f;
			int index = Mathf.RoundToInt(-pos.y / cellHeight);
			if (!InRange(index)) continue;
			t.localPosition = pos;
			if (onInitializeItem != null) onInitializeItem(t.gameObject, i, index);
		}
	}
}
