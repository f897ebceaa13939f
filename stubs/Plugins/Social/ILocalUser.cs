// Stands in for UnityEngine.SocialPlatforms.ILocalUser: the signed-in platform user.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}
}
