// Stands in for DOTween's AxisConstraint: the single axis a vector tween writes.
namespace DG.Tweening
{
	public enum AxisConstraint
	{
		None,
		X,
		Y
	}
}
