// Stand-in for NGUI's UIDragObject: moves the target by drags on this object, scaled per axis.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Transform target;
	public Vector3 dragMovement = Vector3.one;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;

	void OnDrag(Vector2 delta)
	{
		if (target != null) target.localPosition += Vector3.Scale(new Vector3(delta.x, delta.y, 0f), dragMovement);
	}
}
