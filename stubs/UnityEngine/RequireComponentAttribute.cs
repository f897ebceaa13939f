// Stand-in for UnityEngine.RequireComponentAttribute: AddComponent adds the required component first.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponentAttribute : Attribute
	{
		internal readonly Type m_type;

		public RequireComponentAttribute(Type requiredComponent) { m_type = requiredComponent; }
	}
}
