// Stand-in for UnityEngine.SerializeFieldAttribute.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SerializeFieldAttribute : Attribute
	{
	}
}
