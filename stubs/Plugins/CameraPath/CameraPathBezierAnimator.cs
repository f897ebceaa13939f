// Stands in for the Camera Path plug-in's animator: holds its path, play state and seek position.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
	public CameraPathBezier bezier = new CameraPathBezier();

	bool m_playing = true;
	float m_percentage;

	public void Stop()
	{
		m_playing = false;
	}

	public void Seek(float value)
	{
		m_percentage = Mathf.Clamp01(value);
	}
}
