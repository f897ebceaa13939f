// Stands in for the Camera Path plug-in's bezier path: holds the field of view set on all its points.
public class CameraPathBezier
{
	float m_fov;

	public void SetAllPointFOV(float fov)
	{
		m_fov = fov;
	}
}
