// Stand-in for UnityEngine.Input: the mouse as the host sets it (PlayerLoop.Mouse), read at the start of each frame as the
// engine reads the device; no keys or touches.
namespace UnityEngine
{
	public static class Input
	{
		static readonly bool[] s_device = new bool[3], s_held = new bool[3], s_heldBefore = new bool[3];
		static Vector3 s_devicePosition;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return s_held[button]; }
		public static bool GetMouseButtonDown(int button) { return s_held[button] && !s_heldBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_held[button] && s_heldBefore[button]; }
		public static float GetAxis(string axisName) { return 0f; }

		// The device's state, as the host sets it: read at the next frame.
		internal static void SetMouse(int button, bool held, Vector3 position)
		{
			s_device[button] = held;
			s_devicePosition = position;
		}

		internal static void BeginFrame()
		{
			for (int i = 0; i < s_held.Length; i++)
			{
				s_heldBefore[i] = s_held[i];
				s_held[i] = s_device[i];
			}
			mousePosition = s_devicePosition;
		}

		internal static void Reset()
		{
			for (int i = 0; i < s_held.Length; i++) s_device[i] = s_held[i] = s_heldBefore[i] = false;
			s_devicePosition = mousePosition = Vector3.zero;
		}
	}
}
