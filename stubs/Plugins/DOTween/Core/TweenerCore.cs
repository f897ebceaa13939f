// Stands in for DOTween's TweenerCore: a tweener of one value type, read at start and lerped to the end.
using System;

namespace DG.Tweening.Core
{
	public class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> m_getter;
		readonly DOSetter<T> m_setter;
		readonly Func<T, T, float, T> m_lerp;
		readonly T m_endValue;
		T m_startValue;

		internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			m_getter = getter;
			m_setter = setter;
			m_endValue = endValue;
			m_lerp = lerp;
			this.duration = duration;
		}

		protected override void Startup() { m_startValue = m_getter(); }

		protected override void Apply(float easedTime) { m_setter(m_lerp(m_startValue, m_endValue, easedTime)); }
	}
}
