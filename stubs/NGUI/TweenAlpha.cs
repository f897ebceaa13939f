// Stand-in for NGUI's TweenAlpha: fades the widget or panel on the object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = NGUITools.Existing<UIRect>(gameObject);
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}
