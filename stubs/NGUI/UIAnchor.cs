// Stand-in for NGUI's UIAnchor: would pin the object to a screen side; with nothing drawn it holds its camera.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
