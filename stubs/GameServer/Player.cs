// Game-server stand-in: what the server knows of one logged-in player, all taken from the login request.
namespace GameServer
{
	public class Player
	{
		public ulong UserId;
		public string Name;
		public string SessionKey;
		public uint Kingdom;
		public string KingdomName;
		public uint CityId;
		public ulong RegTime;
	}
}
