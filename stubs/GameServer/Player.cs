// Game-server stand-in: what the server knows of one logged-in player, all taken from the login request and the player's own requests.
using System.Collections.Generic;
using proto.new_message;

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
		// Building config id per city position, from the build requests; levels researched per technology position.
		public readonly Dictionary<int, uint> Buildings = new Dictionary<int, uint>();
		public readonly Dictionary<uint, int> Researched = new Dictionary<uint, int>();
		// Troops and traps held per config id, under the kind of army page (troops or traps) on which they were trained.
		public readonly Dictionary<internal_operate_type, Dictionary<int, int>> Army = new Dictionary<internal_operate_type, Dictionary<int, int>>
		{
			{ internal_operate_type.internal_operate_type_create_army, new Dictionary<int, int>() },
			{ internal_operate_type.internal_operate_type_create_kit, new Dictionary<int, int>() },
		};
		public internal_operate_type ArmyKind = internal_operate_type.internal_operate_type_create_army;
		// Magic cards of the mage tower per card id (none until a test gives them), kept as the card requests change them.
		public readonly Dictionary<uint, proto.new_message.magic_card_info> Cards = new Dictionary<uint, proto.new_message.magic_card_info>();
		// The relic (instance id, 0 for none) worshipped in each shrine slot, as the set-relic requests leave them.
		public readonly Dictionary<int, uint> RelicSlots = new Dictionary<int, uint>();
		// The last guide step the player saved (0: none yet), sent back at each login.
		public uint GuideStep;
	}
}
