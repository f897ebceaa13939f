// Stand-in for UnityEngine.ExecuteInEditModeAttribute.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class ExecuteInEditModeAttribute : Attribute
	{
	}
}
