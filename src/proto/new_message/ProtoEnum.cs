/*
 * Defines the fixed integer codes that protobuf-net reads and writes for enum-typed message
 * fields: buildings, castles, races, resources, order kinds, system kinds, relations, march kinds,
 * map point kinds, name kinds, mail subtypes and war records. Every type carries a ProtoContract
 * that names it in the schema, and every member carries a ProtoEnum whose Name and Value repeat
 * the C# member. The Value is the number that goes on the wire, so both peers must hold the same
 * table. No type here holds state or runs logic. The zero members, the gaps and each number's
 * meaning are the contract: changing a Value changes what the other side decodes.
 */
namespace proto.new_message{

	/// <summary>
	/// ProtoVersion has a single member, 1000. default(ProtoVersion) is therefore 0, which names no
	/// member, and only 1000 maps to CUR_PROTO_VERIOSN.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"ProtoVersion")]
	public enum ProtoVersion
	{
		/// <summary>
		/// The ProtoEnum Name and Value mirror the C# member. Renaming the member alone leaves the
		/// wire number 1000 untouched, while editing Value changes the number every peer writes and
		/// expects. Binary payloads carry only the number, never the name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"CUR_PROTO_VERIOSN", Value = 1000)]
		CUR_PROTO_VERIOSN = 1000
	}

	/// <summary>
	/// building_state starts at 0 with building_state_normal, so an unset or default field reads as
	/// normal. Values 1 to 3 follow in order with no gaps.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"building_state")]
	public enum building_state
	{
		[global::ProtoBuf.ProtoEnum(Name = @"building_state_normal", Value = 0)]
		building_state_normal = 0,
		[global::ProtoBuf.ProtoEnum(Name = @"building_state_creating", Value = 1)]
		building_state_creating = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"building_state_levelup", Value = 2)]
		building_state_levelup = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"building_state_destory", Value = 3)]
		building_state_destory = 3
	}

	/// <summary>
	/// building_type has no 0 member. Its values sit in two bands, 5 to 7 and 20 to 24, so
	/// default(building_type) is 0 and matches none of them, and numbers 8 to 19 are free.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"building_type")]
	public enum building_type
	{
		[global::ProtoBuf.ProtoEnum(Name = @"building_type_army", Value = 5)]
		building_type_army = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"building_type_trap", Value = 6)]
		building_type_trap = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"building_type_hospital", Value = 7)]
		building_type_hospital = 7,
		/// <summary>
		/// The resource building types 20 to 24 run food, silver, wood, stone, iron, which is not
		/// ResType's order. building_type_food is 20 against ResType.food 1, an offset of 19.
		/// building_type_silver is 21 against ResType.sliver 5, an offset of 16. Neither a cast nor
		/// one fixed offset converts between the two enums.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"building_type_food", Value = 20)]
		building_type_food = 20,
		[global::ProtoBuf.ProtoEnum(Name = @"building_type_silver", Value = 21)]
		building_type_silver = 21,
		[global::ProtoBuf.ProtoEnum(Name = @"building_type_wood", Value = 22)]
		building_type_wood = 22,
		[global::ProtoBuf.ProtoEnum(Name = @"building_type_stone", Value = 23)]
		building_type_stone = 23,
		[global::ProtoBuf.ProtoEnum(Name = @"building_type_iron", Value = 24)]
		building_type_iron = 24
	}

	/// <summary>
	/// castle_state runs 0 to 2 with castle_state_nomal at 0, so a default castle_state is
	/// castle_state_nomal.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"castle_state")]
	public enum castle_state
	{
		[global::ProtoBuf.ProtoEnum(Name = @"castle_state_nomal", Value = 0)]
		castle_state_nomal = 0,
		[global::ProtoBuf.ProtoEnum(Name = @"castle_state_exile", Value = 1)]
		castle_state_exile = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"castle_state_hang_up", Value = 2)]
		castle_state_hang_up = 2
	}

	/// <summary>
	/// castle_race reserves 0 for castle_race_none, so a default value means no race. The three
	/// named races use 1 to 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"castle_race")]
	public enum castle_race
	{
		[global::ProtoBuf.ProtoEnum(Name = @"castle_race_none", Value = 0)]
		castle_race_none = 0,
		[global::ProtoBuf.ProtoEnum(Name = @"castle_race_tukhante", Value = 1)]
		castle_race_tukhante = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"castle_race_naromia", Value = 2)]
		castle_race_naromia = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"castle_race_cealti", Value = 3)]
		castle_race_cealti = 3
	}

	/// <summary>
	/// ResType numbers resources 1 to 5 with no 0 member, so default(ResType) matches nothing. The
	/// same order reappears in other enums with different offsets. SubMailTypeCol uses the same
	/// numbers: res_stone is 3, like stone. OrederType's donate entries are one higher:
	/// oreder_type_donate_stone is 4. SubMailTypeLeague's donations are nine higher:
	/// league_donate_iron is 13 against iron 4.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"ResType")]
	public enum ResType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"food", Value = 1)]
		food = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"wood", Value = 2)]
		wood = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"stone", Value = 3)]
		stone = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"iron", Value = 4)]
		iron = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"sliver", Value = 5)]
		sliver = 5
	}

	/// <summary>
	/// OrederType is split into numeric bands: 1 to 11, then 101 to 104, then 150 and 160 alone,
	/// then 170 to 175. Numbers between the bands map to no member, so a new kind can take a gap
	/// only if no peer already uses that number.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"OrederType")]
	public enum OrederType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_week_contribute", Value = 1)]
		oreder_type_week_contribute = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_food", Value = 2)]
		oreder_type_donate_food = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_wood", Value = 3)]
		oreder_type_donate_wood = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_stone", Value = 4)]
		oreder_type_donate_stone = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_iron", Value = 5)]
		oreder_type_donate_iron = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_silver", Value = 6)]
		oreder_type_donate_silver = 6,
		/// <summary>
		/// Entries 7 to 10 (gold, indenture, manuscript, spice) extend the donate run past the five
		/// ResType resources. They have no ResType counterpart: ResType stops at 5, and 7 minus one
		/// is 6, which names nothing there.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_gold", Value = 7)]
		oreder_type_donate_gold = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_indenture", Value = 8)]
		oreder_type_donate_indenture = 8,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_manuscript", Value = 9)]
		oreder_type_donate_manuscript = 9,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_donate_spice", Value = 10)]
		oreder_type_donate_spice = 10,
		/// <summary>
		/// oreder_type_league_end closes the first band, so that band holds exactly eleven values,
		/// 1 through 11. The next league entry jumps to 101.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_league_end", Value = 11)]
		oreder_type_league_end = 11,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_league_power", Value = 101)]
		oreder_type_league_power = 101,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_league_level", Value = 102)]
		oreder_type_league_level = 102,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_league_kill_enemy", Value = 103)]
		oreder_type_league_kill_enemy = 103,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_global_league_end", Value = 104)]
		oreder_type_global_league_end = 104,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_castle_level", Value = 150)]
		oreder_type_castle_level = 150,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_hero_level", Value = 160)]
		oreder_type_hero_level = 160,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_player_power", Value = 170)]
		oreder_type_player_power = 170,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_kill_enemy", Value = 171)]
		oreder_type_kill_enemy = 171,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_kill_monster", Value = 172)]
		oreder_type_kill_monster = 172,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_destroy_tribe", Value = 173)]
		oreder_type_destroy_tribe = 173,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_destroy_castle", Value = 174)]
		oreder_type_destroy_castle = 174,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_type_fight_win", Value = 175)]
		oreder_type_fight_win = 175
	}

	/// <summary>
	/// SystemType runs 1 to 5 contiguously with no 0 member, so default(SystemType) names nothing.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SystemType")]
	public enum SystemType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"system_type_freedom", Value = 1)]
		system_type_freedom = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"system_type_reason", Value = 2)]
		system_type_reason = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"system_type_honour", Value = 3)]
		system_type_honour = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"system_type_interior", Value = 4)]
		system_type_interior = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"system_type_military", Value = 5)]
		system_type_military = 5
	}

	/// <summary>
	/// RelationType starts at 0 with EMAT_PEACE, so an unset relation reads as peace. Values 1 to 5
	/// follow without gaps.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"RelationType")]
	public enum RelationType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"EMAT_PEACE", Value = 0)]
		EMAT_PEACE = 0,
		[global::ProtoBuf.ProtoEnum(Name = @"EMAT_ENEMY", Value = 1)]
		EMAT_ENEMY = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"EMAT_ALLY", Value = 2)]
		EMAT_ALLY = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"EMAT_TRADE", Value = 3)]
		EMAT_TRADE = 3,
		/// <summary>
		/// EMAT_MASS and EMAT_AID share their words with MarchType's mass_* and aid_army_* members,
		/// but their numbers are unrelated. EMAT_MASS is 4 while mass_join is 11, and EMAT_AID is 5
		/// while aid_army_go is 31.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EMAT_MASS", Value = 4)]
		EMAT_MASS = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"EMAT_AID", Value = 5)]
		EMAT_AID = 5
	}

	/// <summary>
	/// MarchType covers 1 to 45 with no gaps and no 0 member. Most kinds come as go and back
	/// members on adjacent numbers, but some have a stay or collect step between them. The back
	/// value is therefore not always go plus one: station_go 4 and station_back 5 differ by one,
	/// while aid_army_go 31, aid_army_stay 32 and aid_army_back 33 put back at go plus two.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"MarchType")]
	public enum MarchType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"resource_go", Value = 1)]
		resource_go = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"resource_back", Value = 2)]
		resource_back = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"resource_collect", Value = 3)]
		resource_collect = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"station_go", Value = 4)]
		station_go = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"station_back", Value = 5)]
		station_back = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"station_stay", Value = 6)]
		station_stay = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_go", Value = 7)]
		attack_go = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_back", Value = 8)]
		attack_back = 8,
		[global::ProtoBuf.ProtoEnum(Name = @"trade_go", Value = 9)]
		trade_go = 9,
		[global::ProtoBuf.ProtoEnum(Name = @"trade_back", Value = 10)]
		trade_back = 10,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_join", Value = 11)]
		mass_join = 11,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_go", Value = 12)]
		mass_go = 12,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_back", Value = 13)]
		mass_back = 13,
		[global::ProtoBuf.ProtoEnum(Name = @"march_massing_go", Value = 14)]
		march_massing_go = 14,
		[global::ProtoBuf.ProtoEnum(Name = @"march_massing_stay", Value = 15)]
		march_massing_stay = 15,
		[global::ProtoBuf.ProtoEnum(Name = @"hero_go", Value = 16)]
		hero_go = 16,
		[global::ProtoBuf.ProtoEnum(Name = @"hero_back", Value = 17)]
		hero_back = 17,
		[global::ProtoBuf.ProtoEnum(Name = @"tribecastle_go", Value = 18)]
		tribecastle_go = 18,
		[global::ProtoBuf.ProtoEnum(Name = @"tribecastle_back", Value = 19)]
		tribecastle_back = 19,
		[global::ProtoBuf.ProtoEnum(Name = @"transport_res_go", Value = 20)]
		transport_res_go = 20,
		[global::ProtoBuf.ProtoEnum(Name = @"transport_res_back", Value = 21)]
		transport_res_back = 21,
		[global::ProtoBuf.ProtoEnum(Name = @"transport_army_go", Value = 22)]
		transport_army_go = 22,
		[global::ProtoBuf.ProtoEnum(Name = @"transport_army_back", Value = 23)]
		transport_army_back = 23,
		/// <summary>
		/// hire_tribe_back has no hire_tribe_go member. Subtracting one from its value 24 gives 23,
		/// which is transport_army_back, not an outbound kind. hero_release_back at 39 likewise has
		/// no release partner, and league_army_go at 27 is followed by league_army_hire rather than
		/// a back member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"hire_tribe_back", Value = 24)]
		hire_tribe_back = 24,
		[global::ProtoBuf.ProtoEnum(Name = @"spy_go", Value = 25)]
		spy_go = 25,
		[global::ProtoBuf.ProtoEnum(Name = @"spy_back", Value = 26)]
		spy_back = 26,
		[global::ProtoBuf.ProtoEnum(Name = @"league_army_go", Value = 27)]
		league_army_go = 27,
		[global::ProtoBuf.ProtoEnum(Name = @"league_army_hire", Value = 28)]
		league_army_hire = 28,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donation_go", Value = 29)]
		league_donation_go = 29,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donation_back", Value = 30)]
		league_donation_back = 30,
		[global::ProtoBuf.ProtoEnum(Name = @"aid_army_go", Value = 31)]
		aid_army_go = 31,
		[global::ProtoBuf.ProtoEnum(Name = @"aid_army_stay", Value = 32)]
		aid_army_stay = 32,
		[global::ProtoBuf.ProtoEnum(Name = @"aid_army_back", Value = 33)]
		aid_army_back = 33,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_league_go", Value = 34)]
		attack_league_go = 34,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_league_back", Value = 35)]
		attack_league_back = 35,
		[global::ProtoBuf.ProtoEnum(Name = @"collect_relic_go", Value = 36)]
		collect_relic_go = 36,
		[global::ProtoBuf.ProtoEnum(Name = @"collect_relic_stay", Value = 37)]
		collect_relic_stay = 37,
		[global::ProtoBuf.ProtoEnum(Name = @"collect_relic_back", Value = 38)]
		collect_relic_back = 38,
		[global::ProtoBuf.ProtoEnum(Name = @"hero_release_back", Value = 39)]
		hero_release_back = 39,
		[global::ProtoBuf.ProtoEnum(Name = @"zone_attack_go", Value = 40)]
		zone_attack_go = 40,
		[global::ProtoBuf.ProtoEnum(Name = @"zone_attack_back", Value = 41)]
		zone_attack_back = 41,
		[global::ProtoBuf.ProtoEnum(Name = @"zone_army_go", Value = 42)]
		zone_army_go = 42,
		[global::ProtoBuf.ProtoEnum(Name = @"zone_army_back", Value = 43)]
		zone_army_back = 43,
		/// <summary>
		/// tribe_attack and tribe_back close the list at 44 and 45. Here the outbound member says
		/// attack rather than go.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"tribe_attack", Value = 44)]
		tribe_attack = 44,
		[global::ProtoBuf.ProtoEnum(Name = @"tribe_back", Value = 45)]
		tribe_back = 45
	}

	/// <summary>
	/// PointType starts at type_terrain = 0, not at type_none, which is 1, so a default PointType
	/// reads as terrain. type_empty at 8 is a separate value from type_none.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"PointType")]
	public enum PointType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"type_terrain", Value = 0)]
		type_terrain = 0,
		[global::ProtoBuf.ProtoEnum(Name = @"type_none", Value = 1)]
		type_none = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"type_playercastle", Value = 2)]
		type_playercastle = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"type_guildcastle", Value = 3)]
		type_guildcastle = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"type_tribecastle", Value = 4)]
		type_tribecastle = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"type_monster", Value = 5)]
		type_monster = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"type_resourcepoint", Value = 6)]
		type_resourcepoint = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"type_march", Value = 7)]
		type_march = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"type_empty", Value = 8)]
		type_empty = 8,
		[global::ProtoBuf.ProtoEnum(Name = @"type_relic", Value = 9)]
		type_relic = 9,
		[global::ProtoBuf.ProtoEnum(Name = @"type_zone", Value = 10)]
		type_zone = 10
	}

	/// <summary>
	/// Repetition_Name_Type has three members, 1 to 3, and no 0 member, so a default value matches
	/// none of them.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"Repetition_Name_Type")]
	public enum Repetition_Name_Type
	{
		[global::ProtoBuf.ProtoEnum(Name = @"Repetition_Name_League_Name", Value = 1)]
		Repetition_Name_League_Name = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"Repetition_Name_League_Tag", Value = 2)]
		Repetition_Name_League_Tag = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"Repetition_Name_City_Name", Value = 3)]
		Repetition_Name_City_Name = 3
	}

	/// <summary>
	/// SubMailTypeSys and each of the other SubMailType enums restart at 1, so one number means
	/// different things per enum. The value 2 is player_notice here, res_wood in SubMailTypeCol,
	/// spy_army in SubMailTypeFight, kill_monster in SubMailTypeMon and league_quit in
	/// SubMailTypeLeague. A subtype number carries meaning only together with the enum it was
	/// written as.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SubMailTypeSys")]
	public enum SubMailTypeSys
	{
		[global::ProtoBuf.ProtoEnum(Name = @"sys_notice", Value = 1)]
		sys_notice = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"player_notice", Value = 2)]
		player_notice = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"league_refuse", Value = 3)]
		league_refuse = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"tip_first", Value = 4)]
		tip_first = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"order_reward", Value = 5)]
		order_reward = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"tarot_report", Value = 6)]
		tarot_report = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"treasure_map", Value = 7)]
		treasure_map = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"oreder_notice", Value = 8)]
		oreder_notice = 8,
		[global::ProtoBuf.ProtoEnum(Name = @"carry_relic", Value = 9)]
		carry_relic = 9,
		[global::ProtoBuf.ProtoEnum(Name = @"release_hero", Value = 10)]
		release_hero = 10,
		[global::ProtoBuf.ProtoEnum(Name = @"rescue_hero", Value = 11)]
		rescue_hero = 11,
		[global::ProtoBuf.ProtoEnum(Name = @"frie_magic", Value = 12)]
		frie_magic = 12,
		[global::ProtoBuf.ProtoEnum(Name = @"ice_magic", Value = 13)]
		ice_magic = 13
	}

	/// <summary>
	/// SubMailTypeCol follows ResType's numbering for 1 to 5 and adds res_gold at 6, which ResType
	/// lacks.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SubMailTypeCol")]
	public enum SubMailTypeCol
	{
		[global::ProtoBuf.ProtoEnum(Name = @"res_food", Value = 1)]
		res_food = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"res_wood", Value = 2)]
		res_wood = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"res_stone", Value = 3)]
		res_stone = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"res_iron", Value = 4)]
		res_iron = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"res_sliver", Value = 5)]
		res_sliver = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"res_gold", Value = 6)]
		res_gold = 6
	}

	/// <summary>
	/// SubMailTypeFight runs 1 to 33 without gaps. From 7 to 26 the results come as win/lose pairs
	/// with win on the odd number, for example attack_castle_win 11 and attack_castle_lose 12.
	/// fight_allDie at 27 shifts the pattern, so from 28 on win is even: attack_zone_win is 28 and
	/// defend_zone_lose is 33. Parity alone therefore does not tell a win from a loss.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SubMailTypeFight")]
	public enum SubMailTypeFight
	{
		/// <summary>
		/// The first six values, 1 to 6, are spy outcomes rather than battle results and have no
		/// win/lose partner.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"spy_city", Value = 1)]
		spy_city = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"spy_army", Value = 2)]
		spy_army = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"spy_rank_out", Value = 3)]
		spy_rank_out = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"spy_null", Value = 4)]
		spy_null = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"unspy_item", Value = 5)]
		unspy_item = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"be_spyed", Value = 6)]
		be_spyed = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_army_win", Value = 7)]
		attack_army_win = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_army_lose", Value = 8)]
		attack_army_lose = 8,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_tribe_win", Value = 9)]
		attack_tribe_win = 9,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_tribe_lose", Value = 10)]
		attack_tribe_lose = 10,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_castle_win", Value = 11)]
		attack_castle_win = 11,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_castle_lose", Value = 12)]
		attack_castle_lose = 12,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_league_win", Value = 13)]
		attack_league_win = 13,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_league_lose", Value = 14)]
		attack_league_lose = 14,
		[global::ProtoBuf.ProtoEnum(Name = @"defend_castle_win", Value = 15)]
		defend_castle_win = 15,
		[global::ProtoBuf.ProtoEnum(Name = @"defend_castle_lose", Value = 16)]
		defend_castle_lose = 16,
		[global::ProtoBuf.ProtoEnum(Name = @"defend_troops_win", Value = 17)]
		defend_troops_win = 17,
		[global::ProtoBuf.ProtoEnum(Name = @"defend_troops_lose", Value = 18)]
		defend_troops_lose = 18,
		[global::ProtoBuf.ProtoEnum(Name = @"defend_league_win", Value = 19)]
		defend_league_win = 19,
		[global::ProtoBuf.ProtoEnum(Name = @"defend_league_lose", Value = 20)]
		defend_league_lose = 20,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_tribe_win", Value = 21)]
		mass_tribe_win = 21,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_tribe_lose", Value = 22)]
		mass_tribe_lose = 22,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_castle_win", Value = 23)]
		mass_castle_win = 23,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_castle_lose", Value = 24)]
		mass_castle_lose = 24,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_league_win", Value = 25)]
		mass_league_win = 25,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_league_lose", Value = 26)]
		mass_league_lose = 26,
		/// <summary>
		/// fight_allDie stands alone at 27, between the two paired runs.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"fight_allDie", Value = 27)]
		fight_allDie = 27,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_zone_win", Value = 28)]
		attack_zone_win = 28,
		[global::ProtoBuf.ProtoEnum(Name = @"attack_zone_lose", Value = 29)]
		attack_zone_lose = 29,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_zone_win", Value = 30)]
		mass_zone_win = 30,
		[global::ProtoBuf.ProtoEnum(Name = @"mass_zone_lose", Value = 31)]
		mass_zone_lose = 31,
		[global::ProtoBuf.ProtoEnum(Name = @"defend_zone_win", Value = 32)]
		defend_zone_win = 32,
		[global::ProtoBuf.ProtoEnum(Name = @"defend_zone_lose", Value = 33)]
		defend_zone_lose = 33
	}

	/// <summary>
	/// SubMailTypeMon has only two values, 1 and 2, so any other number maps to no member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SubMailTypeMon")]
	public enum SubMailTypeMon
	{
		[global::ProtoBuf.ProtoEnum(Name = @"attack_monster", Value = 1)]
		attack_monster = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"kill_monster", Value = 2)]
		kill_monster = 2
	}

	/// <summary>
	/// SubMailTypeLeague skips 21: values run 1 to 20, then 22 to 24, so 21 maps to no member.
	/// Donations of the five ResType resources sit at 10 to 14, which is ResType plus nine.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SubMailTypeLeague")]
	public enum SubMailTypeLeague
	{
		[global::ProtoBuf.ProtoEnum(Name = @"league_join", Value = 1)]
		league_join = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"league_quit", Value = 2)]
		league_quit = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"league_dissolve", Value = 3)]
		league_dissolve = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"league_declare_war", Value = 4)]
		league_declare_war = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"league_declaring", Value = 5)]
		league_declaring = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"league_defeat", Value = 6)]
		league_defeat = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"league_make_peace", Value = 7)]
		league_make_peace = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"league_kick_out", Value = 8)]
		league_kick_out = 8,
		[global::ProtoBuf.ProtoEnum(Name = @"league_kicked", Value = 9)]
		league_kicked = 9,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_food", Value = 10)]
		league_donate_food = 10,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_wood", Value = 11)]
		league_donate_wood = 11,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_stone", Value = 12)]
		league_donate_stone = 12,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_iron", Value = 13)]
		league_donate_iron = 13,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_sliver", Value = 14)]
		league_donate_sliver = 14,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_gold", Value = 15)]
		league_donate_gold = 15,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_spice", Value = 16)]
		league_donate_spice = 16,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_book", Value = 17)]
		league_donate_book = 17,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_scroll", Value = 18)]
		league_donate_scroll = 18,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_troops", Value = 19)]
		league_donate_troops = 19,
		/// <summary>
		/// league_donate_fail at 20 is the last value before the gap, and league_groupshop_success
		/// resumes at 22.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_fail", Value = 20)]
		league_donate_fail = 20,
		[global::ProtoBuf.ProtoEnum(Name = @"league_groupshop_success", Value = 22)]
		league_groupshop_success = 22,
		[global::ProtoBuf.ProtoEnum(Name = @"league_groupshop_fail", Value = 23)]
		league_groupshop_fail = 23,
		[global::ProtoBuf.ProtoEnum(Name = @"league_donate_outside", Value = 24)]
		league_donate_outside = 24
	}

	/// <summary>
	/// SubMailTypeAct runs 1 to 5, with the three worldboss_* members at 3 to 5. worldboss_100 has
	/// the value 3, not 100, because the digits belong only to its name.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SubMailTypeAct")]
	public enum SubMailTypeAct
	{
		[global::ProtoBuf.ProtoEnum(Name = @"activity_result", Value = 1)]
		activity_result = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"timelimit_act_result", Value = 2)]
		timelimit_act_result = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"worldboss_100", Value = 3)]
		worldboss_100 = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"worldboss_encourage", Value = 4)]
		worldboss_encourage = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"worldboss_stage", Value = 5)]
		worldboss_stage = 5
	}

	/// <summary>
	/// SubMailTypeTransport has no 0 member, so default(SubMailTypeTransport) matches none of its
	/// three values.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SubMailTypeTransport")]
	public enum SubMailTypeTransport
	{
		[global::ProtoBuf.ProtoEnum(Name = @"transport_success", Value = 1)]
		transport_success = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"accept_success", Value = 2)]
		accept_success = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"transport_fail", Value = 3)]
		transport_fail = 3
	}

	/// <summary>
	/// WarRecordType runs 0 to 7, and its numbers can be read as three binary choices: 1 picks
	/// LCastle over PCastle, 2 picks Defend over Attack, and 4 picks Mass over Player. For example,
	/// 6 = 4 + 2 + 0 is War_Type_Defend_PCastle_By_Mass, and 1 = 0 + 0 + 1 is
	/// War_Type_Attack_Player_To_LCastle. A default value is 0, War_Type_Attack_Player_To_PCastle.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"WarRecordType")]
	public enum WarRecordType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"War_Type_Attack_Player_To_PCastle", Value = 0)]
		War_Type_Attack_Player_To_PCastle = 0,
		[global::ProtoBuf.ProtoEnum(Name = @"War_Type_Attack_Player_To_LCastle", Value = 1)]
		War_Type_Attack_Player_To_LCastle = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"War_Type_Defend_PCastle_By_Player", Value = 2)]
		War_Type_Defend_PCastle_By_Player = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"War_Type_Defend_LCastle_By_Player", Value = 3)]
		War_Type_Defend_LCastle_By_Player = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"War_Type_Attack_Mass_To_PCastle", Value = 4)]
		War_Type_Attack_Mass_To_PCastle = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"War_Type_Attack_Mass_To_LCastle", Value = 5)]
		War_Type_Attack_Mass_To_LCastle = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"War_Type_Defend_PCastle_By_Mass", Value = 6)]
		War_Type_Defend_PCastle_By_Mass = 6,
		/// <summary>
		/// War_Type_Defend_LCastle_By_Mass at 7 sets all three of those bits and closes the table,
		/// so any further kind needs a number of 8 or above to keep the eight existing meanings
		/// intact.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"War_Type_Defend_LCastle_By_Mass", Value = 7)]
		War_Type_Defend_LCastle_By_Mass = 7
	}
    
}
