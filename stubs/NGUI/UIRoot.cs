// Stand-in for NGUI's UIRoot: scales the interface so its height in units fits the screen.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public int activeHeight { get { return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight); } }

	void Start() { Update(); }

	void Update()
	{
		float s = 2f / activeHeight;
		Vector3 scale = new Vector3(s, s, s);
		if (transform.localScale != scale) transform.localScale = scale;
	}
}
