// Stand-in for NGUI's UICenterOnChild: springs the scroll view so a child sits in the clip centre.
using UnityEngine;

/// <summary>
/// Recenters only on Start or when called; NGUI's also recenters when a drag on the scroll view
/// ends and offers an onCenter callback and a nextPageThreshold.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable()
	{
		mScrollView = GetComponentInParent<UIScrollView>();
		if (mScrollView != null) mScrollView.centerOnChild = this;
	}

	void Start() { Recenter(); }

	Vector3 ClipCentre(UIPanel p)
	{
		return new Vector3(p.baseClipRegion.x + p.clipOffset.x, p.baseClipRegion.y + p.clipOffset.y, 0f);
	}

	public void Recenter()
	{
		if (mScrollView == null) return;
		UIPanel p = mScrollView.panel;
		Vector3 centre = ClipCentre(p);
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (p.transform.InverseTransformPoint(t.position) - centre).sqrMagnitude;
			if (d < best) { best = d; closest = t; }
		}
		if (closest != null) CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		if (mScrollView == null || target == null) return;
		UIPanel p = mScrollView.panel;
		Vector3 offset = p.transform.InverseTransformPoint(target.position) - ClipCentre(p);
		if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		if (mScrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;
		mCenteredObject = target.gameObject;
		SpringPanel.Begin(p.gameObject, p.transform.localPosition - offset, springStrength).onFinished = onFinished;
	}
}
