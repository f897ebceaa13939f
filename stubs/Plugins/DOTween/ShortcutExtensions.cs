// Stands in for DOTween's ShortcutExtensions: DOLocalMove, DOLocalMoveX/Y and DOScale on a Transform.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return OnTarget(DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration), target);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return DOLocalMoveAxis(target, new Vector3(endValue, 0f, 0f), duration, AxisConstraint.X);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return DOLocalMoveAxis(target, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return OnTarget(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
		}

		static Tweener DOLocalMoveAxis(Transform target, Vector3 endValue, float duration, AxisConstraint axis)
		{
			VectorOptions options = new VectorOptions { axisConstraint = axis };
			return OnTarget(DOTween.To(() => target.localPosition,
				v => target.localPosition = options.Constrain(target.localPosition, v), endValue, duration), target);
		}

		static Tweener OnTarget(TweenerCore<Vector3> tween, Transform target)
		{
			tween.target = target;
			return tween;
		}
	}
}
