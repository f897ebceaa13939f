// Stand-in for NGUI's UIWidget: a rectangle with pivot, size, depth and colour; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected Pivot mPivot = Pivot.Center;

	public override float alpha { get { return color.a; } set { color.a = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
	public int depth;
	/// <summary>
	/// Changing the pivot here moves the rectangle; NGUI's setter shifts the transform so the
	/// corners stay put.
	/// </summary>
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
	public Vector4 border { get { return Vector4.zero; } }

	// Drawn by the panel above it; in a placeholder tree the art's root holds the panel.
	public UIDrawCall drawCall
	{
		get
		{
			UIPanel p = GetComponentInParent<UIPanel>();
			if (p == null && gameObject.InPlaceholderTree)
			{
				Transform root = transform;
				while (root.parent != null && root.parent.gameObject.InPlaceholderTree) root = root.parent;
				p = root.GetComponent<UIPanel>();
			}
			return p != null ? p.drawCalls[0] : null;
		}
	}

	protected Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	// Bottom-left, top-left, top-right, bottom-right, in the widget's own space.
	public Vector3[] localCorners
	{
		get
		{
			Vector2 o = pivotOffset;
			float x0 = -o.x * mWidth, y0 = -o.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	/// <summary>
	/// Only x and y are rounded; NGUI's version also rounds z and the scale.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		transform.localPosition = pos;
	}

	protected override void OnAnchor()
	{
		Vector3 pos = transform.localPosition;
		Vector2 o = pivotOffset;
		float left = pos.x - o.x * mWidth, bottom = pos.y - o.y * mHeight;
		float right = left + mWidth, top = bottom + mHeight;
		if (leftAnchor.target) left = AnchorLine(leftAnchor, true);
		if (rightAnchor.target) right = AnchorLine(rightAnchor, true);
		if (bottomAnchor.target) bottom = AnchorLine(bottomAnchor, false);
		if (topAnchor.target) top = AnchorLine(topAnchor, false);
		if (leftAnchor.target && !rightAnchor.target) right = left + mWidth;
		if (rightAnchor.target && !leftAnchor.target) left = right - mWidth;
		if (bottomAnchor.target && !topAnchor.target) top = bottom + mHeight;
		if (topAnchor.target && !bottomAnchor.target) bottom = top - mHeight;
		width = Mathf.RoundToInt(right - left);
		height = Mathf.RoundToInt(top - bottom);
		pos.x = left + o.x * mWidth;
		pos.y = bottom + o.y * mHeight;
		if (pos != transform.localPosition) transform.localPosition = pos;
	}
}
