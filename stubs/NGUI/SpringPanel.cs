// Stand-in for NGUI's SpringPanel: eases a panel to a target position, moving its clip region with it.
using UnityEngine;

/// <summary>
/// Steps by the scaled Time.deltaTime, unlike NGUI's unscaled RealTime.deltaTime, and updates no
/// scroll view's scrollbars.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = NGUITools.Existing<UIPanel>(gameObject);
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.Existing<SpringPanel>(go);
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
