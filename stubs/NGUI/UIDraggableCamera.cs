// Stand-in for NGUI's UIDraggableCamera: holds the bounds root the camera may be dragged within.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
}
