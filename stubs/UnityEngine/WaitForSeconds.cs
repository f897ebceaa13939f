// Stand-in for UnityEngine.WaitForSeconds: a coroutine waits this long on Time.time.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
}
