// Stand-in for UnityEngine.GUILayoutOption.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
	}
}
