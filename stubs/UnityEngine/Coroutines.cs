// Stand-in engine core: runs coroutines and resumes them when what they wait on is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		internal enum Phase { Fixed, Update, EndOfFrame }

		static readonly List<Coroutine> s_running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
			lock (s_running) s_running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			lock (s_running)
				s_running.RemoveAll(c =>
				{
					if (c.m_owner != (object)owner || !match(c)) return false;
					c.m_done = true;
					return true;
				});
		}

		internal static void Clear() { lock (s_running) s_running.Clear(); }

		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.m_done)
			{
				Coroutine[] waiting;
				lock (s_running)
				{
					c.m_done = true;
					s_running.Remove(c);
					waiting = s_running.FindAll(w => w.m_wait == c).ToArray();
				}
				foreach (Coroutine w in waiting) Advance(w);
				return;
			}
			object wait = c.m_routine.Current;
			if (wait is IEnumerator nested) wait = Start(c.m_owner, nested, null);
			c.m_wait = wait;
			c.m_yieldFrame = Time.frameCount;
			if (wait is WaitForSeconds ws) c.m_resumeAt = Time.time + ws.m_seconds;
		}

		static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.m_wait;
			switch (w)
			{
				case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
				case WaitForFixedUpdate _: return phase == Phase.Fixed && Time.frameCount > c.m_yieldFrame;
				case WaitForSeconds _: return phase == Phase.Update && Time.time >= c.m_resumeAt;
				case Coroutine co: return phase == Phase.Update && co.m_done;
				case WWW www: return phase == Phase.Update && www.isDone;
				case AsyncOperation op: return phase == Phase.Update && op.isDone;
				default: return phase == Phase.Update && Time.frameCount > c.m_yieldFrame;
			}
		}

		internal static void Step(Phase phase)
		{
			Coroutine[] all;
			lock (s_running) all = s_running.ToArray();
			foreach (Coroutine c in all)
				if (!c.m_done && Ready(c, phase)) Advance(c);
		}
	}
}
