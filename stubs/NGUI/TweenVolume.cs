// Stand-in for NGUI's TweenVolume: fades the audio source on the object.
using UnityEngine;

public class TweenVolume : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		AudioSource src = NGUITools.Existing<AudioSource>(gameObject);
		if (src != null) src.volume = from * (1f - factor) + to * factor;
	}

	// Fades from the current volume to targetVolume over duration seconds.
	public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
	{
		TweenVolume comp = Begin<TweenVolume>(go, duration);
		AudioSource src = NGUITools.Existing<AudioSource>(go);
		comp.from = src != null ? src.volume : 0f;
		comp.to = targetVolume;
		return comp;
	}
}
