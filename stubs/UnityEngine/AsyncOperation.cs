// Stand-in for UnityEngine.AsyncOperation: a load that a coroutine can wait on.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal AsyncOperation(bool done) { isDone = done; }

		public bool isDone { get; internal set; }
	}
}
