// Stand-in for UnityEngine.Animation: keeps its states and which one was played; nothing is animated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();
		string m_playing;

		public AnimationState this[string name]
		{
			get { return m_states.Find(s => s.name == name); }
		}

		public bool isPlaying { get { return m_playing != null; } }
		public bool IsPlaying(string name) { return m_playing == name; }

		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
	}
}
