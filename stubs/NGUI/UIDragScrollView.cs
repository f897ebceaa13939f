// Stand-in for NGUI's UIDragScrollView: passes presses and drags on its object to a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start() { if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>(); }

	void OnPress(bool pressed) { if (scrollView != null) scrollView.Press(pressed); }
	void OnDrag(Vector2 delta) { if (scrollView != null) scrollView.Drag(delta); }
}
