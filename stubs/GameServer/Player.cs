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
		// Troops and traps held per config id, under the kind of army page (troops or traps) on which they were trained;
		// the wounded ones (none until a test gives them, as a battle would) under the kind of treatment that heals them.
		public readonly Dictionary<internal_operate_type, Dictionary<int, int>> Army = new Dictionary<internal_operate_type, Dictionary<int, int>>
		{
			{ internal_operate_type.internal_operate_type_create_army, new Dictionary<int, int>() },
			{ internal_operate_type.internal_operate_type_create_kit, new Dictionary<int, int>() },
			{ internal_operate_type.internal_operate_type_cure_army, new Dictionary<int, int>() },
			{ internal_operate_type.internal_operate_type_cure_fire_trap, new Dictionary<int, int>() },
		};
		public internal_operate_type ArmyKind = internal_operate_type.internal_operate_type_create_army;
		// Magic cards of the mage tower per card id (none until a test gives them), kept as the card requests change them.
		public readonly Dictionary<uint, proto.new_message.magic_card_info> Cards = new Dictionary<uint, proto.new_message.magic_card_info>();
		// The relic (instance id, 0 for none) worshipped in each shrine slot, as the set-relic requests leave them.
		public readonly Dictionary<int, uint> RelicSlots = new Dictionary<int, uint>();
		// When each timed box (by BoxType) opens, in server seconds, from the first time it is asked for; an opened box starts again.
		public readonly Dictionary<int, ulong> Boxes = new Dictionary<int, ulong>();
		// The daily tasks started, with the server second each ends at.
		public readonly Dictionary<uint, ulong> DailyTasks = new Dictionary<uint, ulong>();
		// The alliance the player founded (0: none) and the rank held in it.
		public uint League;
		public int LeagueRank;
		// The last guide step the player saved (0: none yet), sent back at each login.
		public uint GuideStep;
	}
}
