// Stands in for DOTween's Tween: one tween with its delay, duration, ease, callbacks and state.
using System;

namespace DG.Tweening
{
	public abstract class Tween
	{
		public object id;
		public object target;

		internal float duration;
		internal float delay;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal TweenCallback onUpdate;
		internal bool active = true;
		internal bool playing = true;
		float m_waited;
		float m_elapsed;
		bool m_started;

		protected abstract void Startup();
		protected abstract void Apply(float easedTime);

		public void Kill(bool complete = false)
		{
			if (!active) return;
			active = false;
			DOTween.Remove(this);
			if (complete)
			{
				if (!m_started) { m_started = true; Startup(); }
				Apply(1f);
				onComplete?.Invoke();
			}
		}

		internal void Step(float deltaTime)
		{
			if (!active || !playing) return;
			if (m_waited < delay)
			{
				m_waited += deltaTime;
				if (m_waited < delay) return;
				deltaTime = m_waited - delay;
			}
			if (!m_started) { m_started = true; Startup(); }
			m_elapsed += deltaTime;
			float t = duration <= 0f ? 1f : Math.Min(1f, m_elapsed / duration);
			Apply(Evaluate(ease, t));
			onUpdate?.Invoke();
			if (t < 1f || !active) return;
			active = false;
			DOTween.Remove(this);
			onComplete?.Invoke();
		}

		static float Evaluate(Ease ease, float t)
		{
			float u = 1f - t;
			switch (ease)
			{
				case Ease.OutQuad: return 1f - u * u;
				case Ease.OutCubic: return 1f - u * u * u;
				case Ease.OutQuint: return 1f - u * u * u * u * u;
				// Eases other than these three are linear here, unlike DOTween.
				default: return t;
			}
		}
	}
}
