// Stands in for Unity's local platform user: no platform service, so sign-in always fails.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser : ILocalUser
	{
		public string userName { get { return ""; } }
		public string id { get { return ""; } }

		public void Authenticate(Action<bool> callback)
		{
			callback(false);
		}
	}
}
