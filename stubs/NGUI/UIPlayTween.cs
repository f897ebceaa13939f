// Stand-in for NGUI's UIPlayTween: plays the tweens on its object and runs onFinished when all are done.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	int mActive;

	public void Play(bool forward)
	{
		UITweener[] tweens = GetComponents<UITweener>();
		mActive = tweens.Length;
		foreach (UITweener tw in tweens)
		{
			tw.onFinished.Add(new EventDelegate(OnTweenFinished) { oneShot = true });
			tw.Play(forward);
		}
		if (mActive == 0) EventDelegate.Execute(onFinished);
	}

	void OnTweenFinished() { if (--mActive == 0) EventDelegate.Execute(onFinished); }
}
