// Stand-in for UnityEngine.MonoBehaviour: invokes and coroutines run by the stand-in frame loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object routine = Messages.Call(this, methodName, value, true);
			return routine is IEnumerator e ? Coroutines.Start(this, e, methodName) : null;
		}
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.m_routine == routine); }
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.m_methodName == methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }
	}
}
