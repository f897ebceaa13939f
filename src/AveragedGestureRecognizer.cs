using UnityEngine;

/// <summary>
/// Base class for all multi-finger gesture recognizers that want their StartPosition and Position values to hold the
/// average finger positions, instead of the first finger's position only.
/// 
/// Example: the DragGestureRecognizer class needs to be able to properly deal with multi-finger drags. 
/// </summary>
public abstract class AveragedGestureRecognizer : GestureRecognizer
{
	/// <summary>
	/// Used as the required finger count; 1 means single-finger gestures.
	/// </summary>
	public int RequiredFingerCount = 1;

	protected AveragedGestureRecognizer()
	{
	}

	protected override int GetRequiredFingerCount()
	{
		return RequiredFingerCount;
	}

	/// <summary>
	/// Stays at zero until a subclass sets it; holds the averaged finger position, not the first
	/// finger's.
	/// </summary>
	Vector2 startPos = Vector2.zero;
	public Vector2 StartPosition
	{
		get { return startPos; }
		protected set { startPos = value; }
	}

	Vector2 pos = Vector2.zero;
	public Vector2 Position
	{
		get { return pos; }
		protected set { pos = value; }
	}
}
