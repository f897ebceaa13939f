// Stands in for DOTween's hidden update component: advances every tween once a frame; the tweens go with it.
using UnityEngine;

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}

		void OnDestroy()
		{
			DOTween.Clear();
		}
	}
}
