// Stands in for FingerGestures' GestureRecognizer: the base component of every gesture recognizer.
using UnityEngine;

public abstract class GestureRecognizer : MonoBehaviour
{
	protected abstract int GetRequiredFingerCount();

	protected virtual void Start()
	{
	}
}
