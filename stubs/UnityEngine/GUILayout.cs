// Stand-in for UnityEngine.GUILayout: no immediate-mode GUI is drawn, so no button is ever clicked.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void Label(string text, params GUILayoutOption[] options) { }
	}
}
