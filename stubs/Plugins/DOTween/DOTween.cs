// Stands in for DOTween's static DOTween class: makes tweens, pauses and kills them, and runs them each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> s_tweens = new List<Tween>();
		static DOTweenComponent s_driver;

		public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
		}

		public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Add(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t)));
		}

		public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration,
				(a, b, t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t)));
		}

		public static int Pause(object targetOrId)
		{
			int count = 0;
			foreach (Tween t in Matching(targetOrId)) { t.playing = false; count++; }
			return count;
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			int count = 0;
			foreach (Tween t in Matching(targetOrId)) { t.Kill(complete); count++; }
			return count;
		}

		static List<Tween> Matching(object targetOrId)
		{
			List<Tween> found = new List<Tween>();
			if (targetOrId == null) return found;
			foreach (Tween t in s_tweens)
				if (ReferenceEquals(t.target, targetOrId) || (t.id != null && t.id.Equals(targetOrId))) found.Add(t);
			return found;
		}

		internal static T Add<T>(T tween) where T : Tween
		{
			// The driver is a scene object: when a level load or the host's reset takes the scene away, the tweens go
			// with it (DOTweenComponent.OnDestroy), and the next tween makes a new driver.
			if (s_driver == null) s_driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			s_tweens.Add(tween);
			return tween;
		}

		internal static void Remove(Tween tween)
		{
			s_tweens.Remove(tween);
		}

		internal static void Clear()
		{
			foreach (Tween t in s_tweens.ToArray()) t.Kill();
		}

		internal static void Update(float deltaTime)
		{
			foreach (Tween t in s_tweens.ToArray())
			{
				// A tween on a destroyed object, or one whose getter or setter fails, is dropped, as the
				// real library's safe mode does; the other tweens go on.
				if (t.target is UnityEngine.Object o && o == null) t.Kill();
				else try { t.Step(deltaTime); } catch (Exception) { t.Kill(); }
			}
		}
	}
}
