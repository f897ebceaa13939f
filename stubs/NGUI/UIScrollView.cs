// Stand-in for NGUI's UIScrollView: moves its panel's content against the clip region.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public float scrollWheelFactor = 0.25f;
	public OnDragNotification onDragStarted;
	public UICenterOnChild centerOnChild;
	UIPanel mPanel;
	bool mDragging;

	public bool isDragging { get { return mDragging; } }

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
			return mPanel;
		}
	}

	// Clip centre and size in the panel's space.
	Vector4 ClipRect()
	{
		UIPanel p = panel;
		return new Vector4(p.baseClipRegion.x + p.clipOffset.x, p.baseClipRegion.y + p.clipOffset.y, p.width, p.height);
	}

	Vector2 GetDragAmount()
	{
		Vector3 min, max;
		Vector4 cr = ClipRect();
		if (!NGUITools.CalculateBounds(transform, transform, out min, out max)) return Vector2.zero;
		float rx = max.x - min.x - cr.z, ry = max.y - min.y - cr.w;
		return new Vector2(rx != 0f ? (cr.x - cr.z * 0.5f - min.x) / rx : 0f, ry != 0f ? (max.y - cr.y - cr.w * 0.5f) / ry : 0f);
	}

	// 0,0 shows the content's top-left corner in the clip region and 1,1 its bottom-right.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		// The updateScrollbars argument is ignored, while NGUI's call refreshes the scroll bars
		// when it is true.
		Vector3 min, max;
		if (!NGUITools.CalculateBounds(transform, transform, out min, out max)) return;
		Vector4 cr = ClipRect();
		Vector2 target = new Vector2(cr.x, cr.y);
		if (movement != Movement.Vertical) target.x = Mathf.Lerp(min.x, max.x - cr.z, x) + cr.z * 0.5f;
		if (movement != Movement.Horizontal) target.y = Mathf.Lerp(max.y, min.y + cr.w, y) - cr.w * 0.5f;
		MoveRelative(new Vector3(cr.x - target.x, cr.y - target.y, 0f));
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		panel.clipOffset -= new Vector2(relative.x, relative.y);
	}

	/// <summary>
	/// NGUI adds the wheel delta to a momentum spent over later frames; here the drag amount jumps
	/// at once.
	/// </summary>
	public void Scroll(float delta)
	{
		DisableSpring();
		Vector2 amount = GetDragAmount();
		float step = delta * scrollWheelFactor;
		SetDragAmount(Mathf.Clamp01(amount.x + step), Mathf.Clamp01(amount.y + step), false);
	}

	public void DisableSpring()
	{
		SpringPanel sp = NGUITools.Existing<SpringPanel>(gameObject);
		if (sp != null) sp.enabled = false;
	}

	internal void Press(bool pressed)
	{
		if (pressed || !mDragging) return;
		mDragging = false;
		if (centerOnChild != null) centerOnChild.Recenter();
	}

	/// <summary>
	/// No momentum and no pull back inside the content bounds, both of which NGUI's scroll view
	/// applies.
	/// </summary>
	internal void Drag(Vector2 delta)
	{
		if (!mDragging)
		{
			mDragging = true;
			if (onDragStarted != null) onDragStarted();
		}
		DisableSpring();
		MoveRelative(new Vector3(movement == Movement.Vertical ? 0f : delta.x, movement == Movement.Horizontal ? 0f : delta.y, 0f));
	}
}
