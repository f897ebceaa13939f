// Stand-in for NGUI's UITweener: a factor that runs 0..1 (or back) over duration on the frame loop.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Once style only: no Loop or PingPong, animation curve or unscaled time, which NGUI's tweener
/// offers.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;
	float mDirection = 1f;
	float mDelayLeft;
	bool mStarted;

	void Update()
	{
		float delta = Time.deltaTime;
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
		}
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		bool done = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor, done);
		if (done)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>
	/// NGUI's Play also runs one update at once; here the factor first moves on the next frame.
	/// </summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction; the delay waits again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = NGUITools.Existing<T>(go);
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}
}
