// Stand-in for UnityEngine.Animator: keeps its parameters and the state asked for; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		string m_playing;

		public void SetInteger(string name, int value) { m_ints[name] = value; }
		public void SetTrigger(string name) { }
		public void Play(string stateName) { m_playing = stateName; }
		public void Play(string stateName, int layer) { m_playing = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { m_playing = stateName; }
		public void Rebind() { m_ints.Clear(); }
		/// <summary>
		/// Always empty here, whereas Unity lists the clips playing on that layer.
		/// </summary>
		public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex) { return new AnimationInfo[0]; }
	}
}
