// Stands in for DOTween's VectorOptions: limits a vector tween to one axis.
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
	public struct VectorOptions
	{
		public AxisConstraint axisConstraint;

		public Vector3 Constrain(Vector3 current, Vector3 value)
		{
			switch (axisConstraint)
			{
				case AxisConstraint.X: current.x = value.x; return current;
				case AxisConstraint.Y: current.y = value.y; return current;
				default: return value;
			}
		}
	}
}
