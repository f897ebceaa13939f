// Stand-in for NGUI's UIViewport: holds the corners a camera's view is fitted to; nothing is drawn.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
}
