using UnityEngine;

/// <summary>
/// Blur effect on the main UI camera, switched on and off through enabled. Nothing is drawn here,
/// so it keeps only that state.
/// </summary>
public class CameraBlur : MonoBehaviour
{
}
