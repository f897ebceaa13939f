// Stand-in for UnityEngine.Input: no device, so no keys, buttons or touches.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}
}
