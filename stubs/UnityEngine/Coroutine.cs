// Stand-in for UnityEngine.Coroutine: a running routine owned by a MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal object m_wait;
		internal float m_resumeAt;
		internal int m_yieldFrame;
		internal bool m_done;

		internal Coroutine() { }
	}
}
