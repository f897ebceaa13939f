// Stand-in for UnityEngine.WaitForEndOfFrame: a coroutine resumes after LateUpdate.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
