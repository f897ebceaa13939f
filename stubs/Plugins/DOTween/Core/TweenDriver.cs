// Stands in for DOTween's hidden update component: advances every tween once a frame.
using UnityEngine;

namespace DG.Tweening.Core
{
	public class TweenDriver : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}
}
