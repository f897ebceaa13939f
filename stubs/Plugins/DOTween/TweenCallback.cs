// Stands in for DOTween's TweenCallback: a callback with no arguments (OnComplete, OnUpdate).
namespace DG.Tweening
{
	public delegate void TweenCallback();
}
