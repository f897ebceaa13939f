using UnityEngine;

/// <summary>
/// Base class for all Finger Gestures components
/// </summary>
public abstract class FGComponent : MonoBehaviour
{
	public delegate void EventDelegate<T>( T source ) where T : FGComponent;

	/// <summary>
	/// Override this method to perform your own OnFingersUpdated logic in your component
	/// </summary>
	/// <param name="touches"></param>
	protected abstract void OnUpdate( FingerGestures.IFingerList touches );

	#region Unity Messages

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	// child classes should override this instead
	protected virtual void OnEnable()
	{
		FingerGestures.OnFingersUpdated += FingerGestures_OnFingersUpdated;
	}

	// child classes should override this instead
	protected virtual void OnDisable()
	{
		FingerGestures.OnFingersUpdated -= FingerGestures_OnFingersUpdated;
	}

	#endregion

	/// <summary>
	/// Runs on every finger update while enabled, passing the current touch list.
	/// </summary>
	void FingerGestures_OnFingersUpdated()
	{
		OnUpdate( FingerGestures.Touches );
	}
}
