// Stands in for UnityEngine.Social: the platform social service and its local user.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static readonly ILocalUser s_localUser = new LocalUser();

		public static ILocalUser localUser { get { return s_localUser; } }
	}
}
