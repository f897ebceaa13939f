// Stand-in for NGUI's UIDragDropItem: an item that starts a drag-drop when dragged along its allowed axis.
using UnityEngine;

/// <summary>
/// A drag only shifts localPosition; NGUI's reparents the item to a drag-drop root and, on release,
/// into a container.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction { None, Horizontal, Vertical }

	public Restriction restriction = Restriction.None;
	bool mDragging;

	protected virtual void OnPress(bool isPressed) { }

	protected virtual void OnDragStart()
	{
		UICamera.MouseOrTouch touch = UICamera.currentTouch;
		if (touch != null && restriction != Restriction.None)
		{
			float ax = Mathf.Abs(touch.totalDelta.x), ay = Mathf.Abs(touch.totalDelta.y);
			if (restriction == Restriction.Horizontal && ax < ay) return;
			if (restriction == Restriction.Vertical && ay < ax) return;
		}
		OnDragDropStart();
	}

	protected virtual void OnDrag(Vector2 delta) { if (mDragging) OnDragDropMove(delta); }

	protected virtual void OnDragEnd() { if (mDragging) OnDragDropRelease(UICamera.hoveredObject); }

	protected virtual void OnDragDropStart() { mDragging = true; }

	protected virtual void OnDragDropMove(Vector2 delta)
	{
		transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	protected virtual void OnDragDropRelease(GameObject surface) { mDragging = false; }
}
