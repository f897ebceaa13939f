// Stand-in for UnityEngine.WaitForFixedUpdate: a coroutine resumes after the next FixedUpdate.
namespace UnityEngine
{
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
