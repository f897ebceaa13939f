// Stand-in for UnityEngine.AnimatorOverrideController: keeps its clip overrides.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_overrides = new Dictionary<string, AnimationClip>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public AnimationClip this[string name]
		{
			get { return m_overrides.TryGetValue(name, out AnimationClip c) ? c : null; }
			set { m_overrides[name] = value; }
		}
		public AnimationClip this[AnimationClip clip]
		{
			get { return this[clip.name]; }
			set { this[clip.name] = value; }
		}
	}
}
