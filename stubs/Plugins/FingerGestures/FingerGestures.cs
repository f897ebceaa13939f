// Stands in for the FingerGestures plug-in: its static gesture events, which nothing raises (there is no input device).
using UnityEngine;

public static class FingerGestures
{
	public interface IFingerList
	{
	}

	public class DefaultComponents
	{
		public DragGestureRecognizer Drag;
	}

	class FingerList : IFingerList
	{
	}

	public delegate void FingersUpdatedEventHandler();
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void DragBeginEventHandler(Vector2 fingerPos, Vector2 startPos);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void DragEndEventHandler(Vector2 fingerPos);
	public delegate void TwoFingerDragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

	public static event FingersUpdatedEventHandler OnFingersUpdated;
	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event DragBeginEventHandler OnDragBegin;
	public static event DragMoveEventHandler OnDragMove;
	public static event DragEndEventHandler OnDragEnd;
	public static event TwoFingerDragMoveEventHandler OnTwoFingerDragMove;
	public static event PinchMoveEventHandler OnPinchMove;

	static readonly IFingerList s_touches = new FingerList();
	static DefaultComponents s_defaults;

	// No finger is ever down: nothing reads a touch device.
	public static IFingerList Touches { get { return s_touches; } }

	public static DefaultComponents Defaults
	{
		get
		{
			if (s_defaults == null || s_defaults.Drag == null)
			{
				GameObject go = new GameObject("FingerGestures");
				Object.DontDestroyOnLoad(go);
				s_defaults = new DefaultComponents { Drag = go.AddComponent<DragGestureRecognizer>() };
			}
			return s_defaults;
		}
	}
}
