// Stand-in for NGUI's UIPanel: depth, alpha and clip region held as values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	static readonly List<UIPanel> list = new List<UIPanel>();

	public int depth;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector2 clipOffset;
	public Vector4 baseClipRegion;
	float mAlpha = 1f;
	readonly List<UIDrawCall> mDrawCalls = new List<UIDrawCall> { new UIDrawCall() };

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public float width { get { return clipping != UIDrawCall.Clipping.None ? baseClipRegion.z : Screen.width; } }
	public float height { get { return clipping != UIDrawCall.Clipping.None ? baseClipRegion.w : Screen.height; } }

	// Centre and half size of the clip region, with the clip offset applied.
	public Vector4 drawCallClipRange
	{
		get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, width * 0.5f, height * 0.5f); }
	}

	// One batch per panel; panels are queued in order of depth.
	public List<UIDrawCall> drawCalls
	{
		get
		{
			int below = 0;
			foreach (UIPanel p in list) if (p != this && p.depth < depth) below++;
			mDrawCalls[0].renderQueue = 3000 + below;
			return mDrawCalls;
		}
	}

	protected override void OnEnable() { list.Add(this); base.OnEnable(); }
	void OnDisable() { list.Remove(this); }

	// Rebuilds the draw calls; there are none to rebuild.
	public void Refresh() { }

	protected override void OnAnchor()
	{
		if (clipping == UIDrawCall.Clipping.None) return;
		Vector3 pos = transform.localPosition;
		float cx = pos.x + baseClipRegion.x + clipOffset.x, cy = pos.y + baseClipRegion.y + clipOffset.y;
		float left = cx - baseClipRegion.z * 0.5f, right = cx + baseClipRegion.z * 0.5f;
		float bottom = cy - baseClipRegion.w * 0.5f, top = cy + baseClipRegion.w * 0.5f;
		if (leftAnchor.target) left = AnchorLine(leftAnchor, true);
		if (rightAnchor.target) right = AnchorLine(rightAnchor, true);
		if (bottomAnchor.target) bottom = AnchorLine(bottomAnchor, false);
		if (topAnchor.target) top = AnchorLine(topAnchor, false);
		baseClipRegion = new Vector4((left + right) * 0.5f - pos.x - clipOffset.x, (bottom + top) * 0.5f - pos.y - clipOffset.y, right - left, top - bottom);
	}
}
