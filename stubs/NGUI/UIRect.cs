// Stand-in for NGUI's UIRect: the base of widgets and panels, with alpha and four edge anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}
	}

	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
	public abstract float alpha { get; set; }

	// The nearest rectangle above this one.
	public UIRect parent { get { return transform.parent != null ? transform.parent.GetComponentInParent<UIRect>() : null; } }

	bool isAnchored
	{
		get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; }
	}

	public void UpdateAnchors() { if (isAnchored) OnAnchor(); }
	public void ResetAndUpdateAnchors() { UpdateAnchors(); }
	protected virtual void OnAnchor() { }

	protected virtual void OnEnable() { if (updateAnchors == AnchorUpdate.OnEnable) UpdateAnchors(); }
	protected virtual void Start() { UpdateAnchors(); }
	protected virtual void Update() { if (updateAnchors == AnchorUpdate.OnUpdate) UpdateAnchors(); }

	// Position of an anchor line in the parent's space: relative runs from the target's low edge
	// (0) to its high edge (1); a target without a widget is a point.
	protected float AnchorLine(AnchorPoint a, bool horizontal)
	{
		Transform space = transform.parent;
		UIWidget w = NGUITools.Existing<UIWidget>(a.target.gameObject);
		Vector3 lo, hi;
		if (w != null)
		{
			Vector3[] c = w.localCorners;
			lo = a.target.TransformPoint(c[0]);
			hi = a.target.TransformPoint(c[2]);
		}
		else lo = hi = a.target.position;
		if (space != null) { lo = space.InverseTransformPoint(lo); hi = space.InverseTransformPoint(hi); }
		float v = horizontal ? Mathf.Lerp(lo.x, hi.x, a.relative) : Mathf.Lerp(lo.y, hi.y, a.relative);
		return v + a.absolute;
	}
}
