// Stands in for DOTween's Tweener: a tween that drives one value from its start to an end value.
namespace DG.Tweening
{
	public abstract class Tweener : Tween
	{
	}
}
