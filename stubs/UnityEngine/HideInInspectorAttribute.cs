// Stand-in for UnityEngine.HideInInspectorAttribute.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspectorAttribute : Attribute
	{
	}
}
