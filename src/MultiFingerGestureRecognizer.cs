/*
 * Stores a start position and a current position per finger for recognizers that track each finger
 * separately. Start sizes both arrays from GetRequiredFingerCount, so the index getters take 0 to
 * that count minus one.
 */
using UnityEngine;

/// <summary>
/// Base class for all multi-finger gesture recognizers. 
/// </summary>
public abstract class MultiFingerGestureRecognizer : GestureRecognizer
{
	Vector2[] startPos;
	Vector2[] pos;

	protected MultiFingerGestureRecognizer()
	{
	}

	protected Vector2[] StartPosition
	{
		get { return startPos; }
		set { startPos = value; }
	}

	protected Vector2[] Position
	{
		get { return pos; }
		set { pos = value; }
	}

	protected override void Start()
	{
		base.Start();
		OnFingerCountChanged( GetRequiredFingerCount() );
	}

	/// <summary>
	/// Replaces both arrays with new zeroed ones, dropping any positions already stored.
	/// </summary>
	protected void OnFingerCountChanged( int fingerCount )
	{
		StartPosition = new Vector2[fingerCount];
		Position = new Vector2[fingerCount];
	}

	public int RequiredFingerCount
	{
		get { return GetRequiredFingerCount(); }
	}

	public Vector2 GetPosition( int index )
	{
		return pos[index];
	}

	public Vector2 GetStartPosition( int index )
	{
		return startPos[index];
	}

}
