/*
 * Declares the named numeric error codes that protobuf-net can serialize as one enum. Zero is the
 * no-error member and every other member is a distinct positive code. Members are grouped into
 * numeric blocks whose identifiers mostly share a prefix, with gaps between blocks and inside some
 * of them. Every member's ProtoEnum attribute repeats its identifier as the Name and its constant
 * as the Value, so the number on the wire and the number in C# are the same. Nothing here has
 * behaviour; the type only fixes the mapping between names and integers that any reader and writer
 * of these values must share.
 */
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// ProtoContract gives the enum its schema name for protobuf-net. The enum keeps the default
    /// int underlying type, so every Value must fit in a signed 32-bit integer; the shown values
    /// run from 0 to 5005. In binary protobuf an enum field is written as a varint of its number
    /// and the identifier is never sent. Renaming a member therefore changes nothing a peer
    /// decodes, while changing a number changes which member the peer sees.
    /// </summary>
    [ProtoContract(Name = @"error_id")]
    public enum error_id
    {
        /// <summary>
        /// Zero is the C# default for every enum. A default(error_id), or an error_id field that
        /// was never assigned, therefore already reads as error_id_noerror. By value alone, an
        /// explicit success and a field left at its default cannot be told apart.
        /// </summary>
        [ProtoEnum(Name = @"error_id_noerror", Value = 0)]
        error_id_noerror = 0,

        /// <summary>
        /// The numbers jump from 0 to 2, then to 5, 6, 11 and 14, and no member holds the values in
        /// between. Casting such an int, for example (error_id)3, still compiles and runs. It
        /// yields an unnamed value whose ToString() is "3" and for which Enum.IsDefined returns
        /// false, so code that turns codes into text has to cope with numbers that are not members.
        /// </summary>
        [ProtoEnum(Name = @"error_id_login_passworderror", Value = 2)]
        error_id_login_passworderror = 2,

        [ProtoEnum(Name = @"error_id_config_nonexistent", Value = 5)]
        error_id_config_nonexistent = 5,

        [ProtoEnum(Name = @"error_id_server_busy", Value = 6)]
        error_id_server_busy = 6,

        [ProtoEnum(Name = @"error_id_wrong_version", Value = 11)]
        error_id_wrong_version = 11,

        [ProtoEnum(Name = @"error_id_account_ban", Value = 14)]
        error_id_account_ban = 14,

        [ProtoEnum(Name = @"error_id_mobile_testing_error", Value = 15)]
        error_id_mobile_testing_error = 15,

        /// <summary>
        /// Sixteen is the last value below the block that starts at 50. No member covers 17 to 49,
        /// so any of those numbers arrives as an unnamed value.
        /// </summary>
        [ProtoEnum(Name = @"error_id_gameserver_close", Value = 16)]
        error_id_gameserver_close = 16,

        /// <summary>
        /// The members from 50 to 59 all begin with error_id_playercastle. No member is numbered
        /// 55, so a range test such as value &gt;= 50 &amp;&amp; value &lt;= 59 also admits that
        /// one unnamed number.
        /// </summary>
        [ProtoEnum(Name = @"error_id_playercastle_upgrade_state_not_in_nomal", Value = 50)]
        error_id_playercastle_upgrade_state_not_in_nomal = 50,

        [ProtoEnum(Name = @"error_id_playercastle_upgrade_population_not_enough", Value = 51)]
        error_id_playercastle_upgrade_population_not_enough = 51,

        [ProtoEnum(Name = @"error_id_playercastle_upgrade_not_select_race_special_lv", Value = 52)]
        error_id_playercastle_upgrade_not_select_race_special_lv = 52,

        [ProtoEnum(Name = @"error_id_playercastle_upgrade_select_race_none_or_lv", Value = 53)]
        error_id_playercastle_upgrade_select_race_none_or_lv = 53,

        /// <summary>
        /// Within the error_id_playercastle block, names containing change_race take 54 and then 56
        /// to 59. The missing 55 splits them, so they do not form one contiguous run.
        /// </summary>
        [ProtoEnum(Name = @"error_id_playercastle_change_race_none_race", Value = 54)]
        error_id_playercastle_change_race_none_race = 54,

        [ProtoEnum(Name = @"error_id_playercastle_change_race_exist_playercastle", Value = 56)]
        error_id_playercastle_change_race_exist_playercastle = 56,

        [ProtoEnum(Name = @"error_id_playercastle_change_race_same_race", Value = 57)]
        error_id_playercastle_change_race_same_race = 57,

        [ProtoEnum(Name = @"error_id_playercastle_change_race_is_zero", Value = 58)]
        error_id_playercastle_change_race_is_zero = 58,

        [ProtoEnum(Name = @"error_id_playercastle_change_race_is_changing", Value = 59)]
        error_id_playercastle_change_race_is_changing = 59,

        /// <summary>
        /// After 59 the next value is 101. Then 102 is followed directly by 124, which leaves 103
        /// to 123 with no member.
        /// </summary>
        [ProtoEnum(Name = @"error_id_building_poserror", Value = 101)]
        error_id_building_poserror = 101,

        [ProtoEnum(Name = @"error_id_not_found_born_ground", Value = 102)]
        error_id_not_found_born_ground = 102,

        /// <summary>
        /// The run from 124 to 133 is contiguous: ten members numbered one apart, ending at
        /// error_id_gm_error.
        /// </summary>
        [ProtoEnum(Name = @"error_id_building_no_queue", Value = 124)]
        error_id_building_no_queue = 124,

        [ProtoEnum(Name = @"error_id_building_err", Value = 125)]
        error_id_building_err = 125,

        [ProtoEnum(Name = @"error_id_unlock_err", Value = 126)]
        error_id_unlock_err = 126,

        [ProtoEnum(Name = @"error_id_gold_time_err", Value = 127)]
        error_id_gold_time_err = 127,

        /// <summary>
        /// At 128 the encoded size grows. In protobuf varint encoding 127 fits in the single byte
        /// 0x7F, while 128 needs the two bytes 0x80 0x01. Every member from here on also takes two
        /// bytes, because the largest value, 5005, stays below 16384, the first number that needs
        /// three.
        /// </summary>
        [ProtoEnum(Name = @"error_id_gold_not_enough", Value = 128)]
        error_id_gold_not_enough = 128,

        [ProtoEnum(Name = @"error_id_res_not_enough", Value = 129)]
        error_id_res_not_enough = 129,

        [ProtoEnum(Name = @"error_id_item_not_enough", Value = 130)]
        error_id_item_not_enough = 130,

        [ProtoEnum(Name = @"error_id_new_name_to_long", Value = 131)]
        error_id_new_name_to_long = 131,

        [ProtoEnum(Name = @"error_id_name_exist", Value = 132)]
        error_id_name_exist = 132,

        /// <summary>
        /// Value 133 ends the low hundreds. The next member is 200, so 134 to 199 decode as unnamed
        /// values.
        /// </summary>
        [ProtoEnum(Name = @"error_id_gm_error", Value = 133)]
        error_id_gm_error = 133,

        /// <summary>
        /// The block from 200 to 213 holds 14 consecutive members. Most of them begin with
        /// error_id_create_army.
        /// </summary>
        [ProtoEnum(Name = @"error_id_create_army_err", Value = 200)]
        error_id_create_army_err = 200,

        [ProtoEnum(Name = @"error_id_create_army_battalion_level_lower", Value = 201)]
        error_id_create_army_battalion_level_lower = 201,

        [ProtoEnum(Name = @"error_id_create_army_out_of_range", Value = 202)]
        error_id_create_army_out_of_range = 202,

        /// <summary>
        /// Names ending in not_enough or no_enough for named resources recur under separate
        /// numbers: 203 to 207 here, 2610 to 2614 further down, and the more general 129 and 2704.
        /// Each is its own wire value. A comparison against one of them never matches another, so
        /// code that treats them alike has to list every number.
        /// </summary>
        [ProtoEnum(Name = @"error_id_create_army_food_not_enough", Value = 203)]
        error_id_create_army_food_not_enough = 203,

        [ProtoEnum(Name = @"error_id_create_army_wood_not_enough", Value = 204)]
        error_id_create_army_wood_not_enough = 204,

        [ProtoEnum(Name = @"error_id_create_army_iron_not_enough", Value = 205)]
        error_id_create_army_iron_not_enough = 205,

        [ProtoEnum(Name = @"error_id_create_army_coin_not_enough", Value = 206)]
        error_id_create_army_coin_not_enough = 206,

        [ProtoEnum(Name = @"error_id_create_army_stone_not_enough", Value = 207)]
        error_id_create_army_stone_not_enough = 207,

        /// <summary>
        /// Members 208 and 213 sit inside the 200 to 213 run without the error_id_create_army
        /// prefix. Grouping by number and grouping by name prefix therefore give different member
        /// sets here.
        /// </summary>
        [ProtoEnum(Name = @"error_id_time_speed_up_army_not_exist", Value = 208)]
        error_id_time_speed_up_army_not_exist = 208,

        [ProtoEnum(Name = @"error_id_create_army_need_same_race", Value = 209)]
        error_id_create_army_need_same_race = 209,

        [ProtoEnum(Name = @"error_id_create_army_building_error", Value = 210)]
        error_id_create_army_building_error = 210,

        [ProtoEnum(Name = @"error_id_create_army_build_level_not_enough", Value = 211)]
        error_id_create_army_build_level_not_enough = 211,

        [ProtoEnum(Name = @"error_id_create_army_technology_error", Value = 212)]
        error_id_create_army_technology_error = 212,

        /// <summary>
        /// Value 213 closes the 200 block. The next member, 300, stands alone, and no member covers
        /// 214 to 299 or 301 to 999.
        /// </summary>
        [ProtoEnum(Name = @"error_id_make_trap_over_max_capacity", Value = 213)]
        error_id_make_trap_over_max_capacity = 213,

        /// <summary>
        /// Value 300 is the only member between 214 and 999. Its name also resembles later shortage
        /// codes such as 2614, but the two numbers are separate.
        /// </summary>
        [ProtoEnum(Name = @"error_id_no_enough_money", Value = 300)]
        error_id_no_enough_money = 300,

        /// <summary>
        /// Exactly five members, 1000 to 1003 and 2000, begin with error_ rather than error_id_,
        /// and their ProtoEnum Name strings do the same. Any lookup by the string prefix error_id_
        /// misses these five.
        /// </summary>
        [ProtoEnum(Name = @"error_use_item", Value = 1000)]
        error_use_item = 1000,

        [ProtoEnum(Name = @"error_use_item_no_item", Value = 1001)]
        error_use_item_no_item = 1001,

        [ProtoEnum(Name = @"error_use_item_over_count", Value = 1002)]
        error_use_item_over_count = 1002,

        [ProtoEnum(Name = @"error_use_item_too_much", Value = 1003)]
        error_use_item_too_much = 1003,

        /// <summary>
        /// Value 2000 is a single member with the shorter error_ prefix. Names ending in peace or
        /// make_peace also appear later under 2442 to 2444, 2658, 3321, 4113 and 4509, each a
        /// separate value.
        /// </summary>
        [ProtoEnum(Name = @"error_object_peace", Value = 2000)]
        error_object_peace = 2000,

        /// <summary>
        /// The block from 2400 to 2460 opens here. It has 60 members, because 2429 is absent, which
        /// makes it the largest group of values in one narrow range apart from the 2600 block.
        /// </summary>
        [ProtoEnum(Name = @"error_id_league_error", Value = 2400)]
        error_id_league_error = 2400,

        [ProtoEnum(Name = @"error_id_league_repeat_create", Value = 2401)]
        error_id_league_repeat_create = 2401,

        [ProtoEnum(Name = @"error_id_league_name_invalid", Value = 2402)]
        error_id_league_name_invalid = 2402,

        [ProtoEnum(Name = @"error_id_league_tag_invalid", Value = 2403)]
        error_id_league_tag_invalid = 2403,

        [ProtoEnum(Name = @"error_id_league_level_invalid", Value = 2404)]
        error_id_league_level_invalid = 2404,

        [ProtoEnum(Name = @"error_id_league_name_tag_exist", Value = 2405)]
        error_id_league_name_tag_exist = 2405,

        [ProtoEnum(Name = @"error_id_league_not_leader", Value = 2406)]
        error_id_league_not_leader = 2406,

        [ProtoEnum(Name = @"error_id_league_not_found", Value = 2407)]
        error_id_league_not_found = 2407,

        [ProtoEnum(Name = @"error_id_league_full", Value = 2408)]
        error_id_league_full = 2408,

        [ProtoEnum(Name = @"error_id_league_exit", Value = 2409)]
        error_id_league_exit = 2409,

        /// <summary>
        /// Names containing help fall into two runs inside this block, 2410 to 2413 and 2422 to
        /// 2426, with other members between them. Matching every help-related code therefore takes
        /// both ranges, not one.
        /// </summary>
        [ProtoEnum(Name = @"error_id_league_help_cd", Value = 2410)]
        error_id_league_help_cd = 2410,

        [ProtoEnum(Name = @"error_id_league_repeat_help", Value = 2411)]
        error_id_league_repeat_help = 2411,

        [ProtoEnum(Name = @"error_id_league_unkonwn_help", Value = 2412)]
        error_id_league_unkonwn_help = 2412,

        [ProtoEnum(Name = @"error_id_league_help_failed", Value = 2413)]
        error_id_league_help_failed = 2413,

        [ProtoEnum(Name = @"error_id_league_leader_quit_error", Value = 2414)]
        error_id_league_leader_quit_error = 2414,

        [ProtoEnum(Name = @"error_id_league_trade_no_building", Value = 2415)]
        error_id_league_trade_no_building = 2415,

        [ProtoEnum(Name = @"error_id_league_trade_no_member", Value = 2416)]
        error_id_league_trade_no_member = 2416,

        [ProtoEnum(Name = @"error_id_league_no_member", Value = 2417)]
        error_id_league_no_member = 2417,

        [ProtoEnum(Name = @"error_id_league_rank", Value = 2418)]
        error_id_league_rank = 2418,

        [ProtoEnum(Name = @"error_id_league_no_auto_accept", Value = 2419)]
        error_id_league_no_auto_accept = 2419,

        [ProtoEnum(Name = @"error_id_league_desc_too_long", Value = 2420)]
        error_id_league_desc_too_long = 2420,

        [ProtoEnum(Name = @"error_id_league_no_authority", Value = 2421)]
        error_id_league_no_authority = 2421,

        [ProtoEnum(Name = @"error_id_league_card_help_no_item", Value = 2422)]
        error_id_league_card_help_no_item = 2422,

        [ProtoEnum(Name = @"error_id_league_card_help_no_cfg", Value = 2423)]
        error_id_league_card_help_no_cfg = 2423,

        [ProtoEnum(Name = @"error_id_league_help_aready", Value = 2424)]
        error_id_league_help_aready = 2424,

        [ProtoEnum(Name = @"error_id_league_help_over_num", Value = 2425)]
        error_id_league_help_over_num = 2425,

        [ProtoEnum(Name = @"error_id_league_help_finish", Value = 2426)]
        error_id_league_help_finish = 2426,

        [ProtoEnum(Name = @"error_id_league_castle_pos_err", Value = 2427)]
        error_id_league_castle_pos_err = 2427,

        [ProtoEnum(Name = @"error_id_league_castle_state_err", Value = 2428)]
        error_id_league_castle_state_err = 2428,

        /// <summary>
        /// Value 2428 is followed directly by 2430. Casting 2429 gives an unnamed value even though
        /// both of its neighbours are members.
        /// </summary>
        [ProtoEnum(Name = @"error_id_league_build_type_err", Value = 2430)]
        error_id_league_build_type_err = 2430,

        [ProtoEnum(Name = @"error_id_league_build_need_err", Value = 2431)]
        error_id_league_build_need_err = 2431,

        /// <summary>
        /// From 2432 to 2452, no name begins with error_id_league_, even though the numbers
        /// continue the 2400 block. Names with that prefix resume at 2453 to 2458 and also occur
        /// outside the block at 2728 to 2732, 4505 and 4507, so prefix and number range do not
        /// coincide.
        /// </summary>
        [ProtoEnum(Name = @"error_id_no_league_castle", Value = 2432)]
        error_id_no_league_castle = 2432,

        [ProtoEnum(Name = @"error_id_target_tech_can_not_donate", Value = 2433)]
        error_id_target_tech_can_not_donate = 2433,

        [ProtoEnum(Name = @"error_id_castle_relief_march_full", Value = 2434)]
        error_id_castle_relief_march_full = 2434,

        [ProtoEnum(Name = @"error_id_castle_has_my_relief_march", Value = 2435)]
        error_id_castle_has_my_relief_march = 2435,

        [ProtoEnum(Name = @"error_id_castle_relief_cap_not_enough", Value = 2436)]
        error_id_castle_relief_cap_not_enough = 2436,

        [ProtoEnum(Name = @"error_id_ready_set_league_tech_today", Value = 2437)]
        error_id_ready_set_league_tech_today = 2437,

        [ProtoEnum(Name = @"error_id_ready_block", Value = 2438)]
        error_id_ready_block = 2438,

        [ProtoEnum(Name = @"error_id_unblock_not_exist", Value = 2439)]
        error_id_unblock_not_exist = 2439,

        [ProtoEnum(Name = @"error_id_already_league_enemy", Value = 2440)]
        error_id_already_league_enemy = 2440,

        [ProtoEnum(Name = @"error_id_not_league_enemy", Value = 2441)]
        error_id_not_league_enemy = 2441,

        [ProtoEnum(Name = @"error_id_already_make_peace", Value = 2442)]
        error_id_already_make_peace = 2442,

        [ProtoEnum(Name = @"error_id_make_peace_time", Value = 2443)]
        error_id_make_peace_time = 2443,

        [ProtoEnum(Name = @"error_id_no_make_peace", Value = 2444)]
        error_id_no_make_peace = 2444,

        [ProtoEnum(Name = @"error_id_leaguecastle_no_exile", Value = 2445)]
        error_id_leaguecastle_no_exile = 2445,

        [ProtoEnum(Name = @"error_id_can_not_block_self", Value = 2446)]
        error_id_can_not_block_self = 2446,

        /// <summary>
        /// Value 2447 is one of several configuration-related names spread across the blocks.
        /// Others include 5, 2624, 2627, 2731, 2800, 3309, 3701, 4102, 4502, 4703 and 5001 to 5003.
        /// None shares a number with another, so each one has to be matched on its own.
        /// </summary>
        [ProtoEnum(Name = @"error_id_config_error", Value = 2447)]
        error_id_config_error = 2447,

        [ProtoEnum(Name = @"error_id_creat_league_city_money_not_enough", Value = 2448)]
        error_id_creat_league_city_money_not_enough = 2448,

        [ProtoEnum(Name = @"error_id_kick_out_over_three_rank", Value = 2449)]
        error_id_kick_out_over_three_rank = 2449,

        [ProtoEnum(Name = @"error_id_over_max_block", Value = 2450)]
        error_id_over_max_block = 2450,

        [ProtoEnum(Name = @"error_id_aready_have_league", Value = 2451)]
        error_id_aready_have_league = 2451,

        [ProtoEnum(Name = @"error_id_impeach_time_not_enough", Value = 2452)]
        error_id_impeach_time_not_enough = 2452,

        [ProtoEnum(Name = @"error_id_league_rank_upgrade_max", Value = 2453)]
        error_id_league_rank_upgrade_max = 2453,

        [ProtoEnum(Name = @"error_id_league_rank_degrade_min", Value = 2454)]
        error_id_league_rank_degrade_min = 2454,

        [ProtoEnum(Name = @"error_id_league_gift_aready_get", Value = 2455)]
        error_id_league_gift_aready_get = 2455,

        [ProtoEnum(Name = @"error_id_league_gift_deadline", Value = 2456)]
        error_id_league_gift_deadline = 2456,

        [ProtoEnum(Name = @"error_id_league_gift_non_existent", Value = 2457)]
        error_id_league_gift_non_existent = 2457,

        [ProtoEnum(Name = @"error_id_league_castle_too_far", Value = 2458)]
        error_id_league_castle_too_far = 2458,

        /// <summary>
        /// Members 2459 and 2460 close the 2400 block. The similarly named
        /// error_id_not_league_friend is a different number, 2727, in the 2700 block.
        /// </summary>
        [ProtoEnum(Name = @"error_id_already_league_friend", Value = 2459)]
        error_id_already_league_friend = 2459,

        [ProtoEnum(Name = @"error_id_no_league_friend", Value = 2460)]
        error_id_no_league_friend = 2460,

        /// <summary>
        /// The block from 2600 to 2658 is contiguous, with 59 members and no gaps. Values 2461 to
        /// 2599 and 2659 to 2700 have no member.
        /// </summary>
        [ProtoEnum(Name = @"error_id_no_leaguecastle", Value = 2600)]
        error_id_no_leaguecastle = 2600,

        [ProtoEnum(Name = @"error_id_no_player", Value = 2601)]
        error_id_no_player = 2601,

        [ProtoEnum(Name = @"error_id_no_castle", Value = 2602)]
        error_id_no_castle = 2602,

        [ProtoEnum(Name = @"error_id_create_building_already_has_building", Value = 2603)]
        error_id_create_building_already_has_building = 2603,

        [ProtoEnum(Name = @"error_id_levelup_building_no_building", Value = 2604)]
        error_id_levelup_building_no_building = 2604,

        [ProtoEnum(Name = @"error_id_levelup_building_level_error", Value = 2605)]
        error_id_levelup_building_level_error = 2605,

        [ProtoEnum(Name = @"error_id_levelup_building_tile_error", Value = 2606)]
        error_id_levelup_building_tile_error = 2606,

        [ProtoEnum(Name = @"error_id_create_building_over_max_count", Value = 2607)]
        error_id_create_building_over_max_count = 2607,

        [ProtoEnum(Name = @"error_id_create_building_race_error", Value = 2608)]
        error_id_create_building_race_error = 2608,

        [ProtoEnum(Name = @"error_id_create_building_no_pre_building", Value = 2609)]
        error_id_create_building_no_pre_building = 2609,

        /// <summary>
        /// The five members 2610 to 2614 are consecutive and differ only in the resource word of
        /// their names. They are separate wire values from 203 to 207, which use the suffix
        /// not_enough.
        /// </summary>
        [ProtoEnum(Name = @"error_id_food_no_enough", Value = 2610)]
        error_id_food_no_enough = 2610,

        [ProtoEnum(Name = @"error_id_wood_no_enough", Value = 2611)]
        error_id_wood_no_enough = 2611,

        [ProtoEnum(Name = @"error_id_stone_no_enough", Value = 2612)]
        error_id_stone_no_enough = 2612,

        [ProtoEnum(Name = @"error_id_iron_no_enough", Value = 2613)]
        error_id_iron_no_enough = 2613,

        [ProtoEnum(Name = @"error_id_sliver_no_enough", Value = 2614)]
        error_id_sliver_no_enough = 2614,

        [ProtoEnum(Name = @"error_id_item_num_no_enough", Value = 2615)]
        error_id_item_num_no_enough = 2615,

        [ProtoEnum(Name = @"error_id_destroy_building_no_building", Value = 2616)]
        error_id_destroy_building_no_building = 2616,

        [ProtoEnum(Name = @"error_id_unlock_tile_no_land_config", Value = 2617)]
        error_id_unlock_tile_no_land_config = 2617,

        [ProtoEnum(Name = @"error_id_cost_unlock_tile_error", Value = 2618)]
        error_id_cost_unlock_tile_error = 2618,

        [ProtoEnum(Name = @"error_id_get_unlock_reward_title_not_unlock", Value = 2619)]
        error_id_get_unlock_reward_title_not_unlock = 2619,

        [ProtoEnum(Name = @"error_id_get_unlock_reward_title_state_error", Value = 2620)]
        error_id_get_unlock_reward_title_state_error = 2620,

        [ProtoEnum(Name = @"error_id_cost_unlock_cost_error", Value = 2621)]
        error_id_cost_unlock_cost_error = 2621,

        [ProtoEnum(Name = @"error_id_cost_building_cost_error", Value = 2622)]
        error_id_cost_building_cost_error = 2622,

        /// <summary>
        /// Names about tech development appear under several numbers that are not adjacent: 2623 to
        /// 2626 here, 2656, 2901 to 2903, and also 212, 2433 and 2736. A range check on any single
        /// block misses the others.
        /// </summary>
        [ProtoEnum(Name = @"error_id_cost_developing_pre_tech_error", Value = 2623)]
        error_id_cost_developing_pre_tech_error = 2623,

        [ProtoEnum(Name = @"error_id_cost_developing_tech_config_error", Value = 2624)]
        error_id_cost_developing_tech_config_error = 2624,

        [ProtoEnum(Name = @"error_id_developing_tech_developing_now", Value = 2625)]
        error_id_developing_tech_developing_now = 2625,

        [ProtoEnum(Name = @"error_id_developing_tech_pre_building_error", Value = 2626)]
        error_id_developing_tech_pre_building_error = 2626,

        /// <summary>
        /// Members 2627 to 2630 contain make_army or discard_army. They are distinct numbers from
        /// the create_army codes at 200 to 212, and a reader receives whichever number was written.
        /// </summary>
        [ProtoEnum(Name = @"error_id_make_army_config_error", Value = 2627)]
        error_id_make_army_config_error = 2627,

        [ProtoEnum(Name = @"error_id_make_army_not_end", Value = 2628)]
        error_id_make_army_not_end = 2628,

        [ProtoEnum(Name = @"error_id_discard_army_config_error", Value = 2629)]
        error_id_discard_army_config_error = 2629,

        [ProtoEnum(Name = @"error_id_discard_army_error", Value = 2630)]
        error_id_discard_army_error = 2630,

        [ProtoEnum(Name = @"error_id_rebuild_city_state_error", Value = 2631)]
        error_id_rebuild_city_state_error = 2631,

        [ProtoEnum(Name = @"error_id_rebuild_city_get_pos_error", Value = 2632)]
        error_id_rebuild_city_get_pos_error = 2632,

        [ProtoEnum(Name = @"error_id_creat_city_full", Value = 2633)]
        error_id_creat_city_full = 2633,

        [ProtoEnum(Name = @"error_id_creat_city_pos_valid_creat", Value = 2634)]
        error_id_creat_city_pos_valid_creat = 2634,

        [ProtoEnum(Name = @"error_id_creat_city_error", Value = 2635)]
        error_id_creat_city_error = 2635,

        [ProtoEnum(Name = @"error_id_treat_army_build_type_error", Value = 2636)]
        error_id_treat_army_build_type_error = 2636,

        [ProtoEnum(Name = @"error_id_treat_army_hurt_army_error", Value = 2637)]
        error_id_treat_army_hurt_army_error = 2637,

        [ProtoEnum(Name = @"error_id_treat_army_res_no_enough", Value = 2638)]
        error_id_treat_army_res_no_enough = 2638,

        [ProtoEnum(Name = @"error_id_get_hospital_build_type_error", Value = 2639)]
        error_id_get_hospital_build_type_error = 2639,

        [ProtoEnum(Name = @"error_id_get_hospital_no_building", Value = 2640)]
        error_id_get_hospital_no_building = 2640,

        /// <summary>
        /// Names containing hire_tribe are 2641 to 2643 here and 2733 in the 2700 block; 2737 is
        /// related by name but uses a different prefix. Each is a separate value.
        /// </summary>
        [ProtoEnum(Name = @"error_id_hire_tribe_not_enough", Value = 2641)]
        error_id_hire_tribe_not_enough = 2641,

        [ProtoEnum(Name = @"error_id_hire_tribe_over_march_count", Value = 2642)]
        error_id_hire_tribe_over_march_count = 2642,

        [ProtoEnum(Name = @"error_id_hire_tribe_is_hatred", Value = 2643)]
        error_id_hire_tribe_is_hatred = 2643,

        [ProtoEnum(Name = @"error_id_has_can_not_move_buff", Value = 2644)]
        error_id_has_can_not_move_buff = 2644,

        [ProtoEnum(Name = @"error_id_has_out_side_march", Value = 2645)]
        error_id_has_out_side_march = 2645,

        [ProtoEnum(Name = @"error_id_target_valid_create_city", Value = 2646)]
        error_id_target_valid_create_city = 2646,

        [ProtoEnum(Name = @"error_id_castle_is_exile", Value = 2647)]
        error_id_castle_is_exile = 2647,

        [ProtoEnum(Name = @"error_id_creat_second_city_level_not_enough", Value = 2648)]
        error_id_creat_second_city_level_not_enough = 2648,

        [ProtoEnum(Name = @"error_id_creat_thrid_city_level_not_enough", Value = 2649)]
        error_id_creat_thrid_city_level_not_enough = 2649,

        [ProtoEnum(Name = @"error_id_no_embassy_building", Value = 2650)]
        error_id_no_embassy_building = 2650,

        [ProtoEnum(Name = @"error_id_treat_army_treating_now", Value = 2651)]
        error_id_treat_army_treating_now = 2651,

        [ProtoEnum(Name = @"error_id_have_aid_army_can_not_move", Value = 2652)]
        error_id_have_aid_army_can_not_move = 2652,

        [ProtoEnum(Name = @"error_id_advance_finish_type", Value = 2653)]
        error_id_advance_finish_type = 2653,

        [ProtoEnum(Name = @"error_id_advance_finish_task_finished", Value = 2654)]
        error_id_advance_finish_task_finished = 2654,

        [ProtoEnum(Name = @"error_id_over_advance_finish_time", Value = 2655)]
        error_id_over_advance_finish_time = 2655,

        [ProtoEnum(Name = @"error_id_tech_develop_level_err", Value = 2656)]
        error_id_tech_develop_level_err = 2656,

        [ProtoEnum(Name = @"error_id_system_develop_level_err", Value = 2657)]
        error_id_system_develop_level_err = 2657,

        /// <summary>
        /// Value 2658 is the highest in the 2600 block. The next member is 2701, not 2700.
        /// </summary>
        [ProtoEnum(Name = @"error_id_item_peace_has_outside_march", Value = 2658)]
        error_id_item_peace_has_outside_march = 2658,

        /// <summary>
        /// The block from 2701 to 2749 is contiguous, with 49 members. Most names begin with
        /// error_id_march, but the block also holds position, spy, shop and other prefixes.
        /// </summary>
        [ProtoEnum(Name = @"error_id_march_can_not_march", Value = 2701)]
        error_id_march_can_not_march = 2701,

        [ProtoEnum(Name = @"error_id_march_hero_error", Value = 2702)]
        error_id_march_hero_error = 2702,

        [ProtoEnum(Name = @"error_id_march_army_error", Value = 2703)]
        error_id_march_army_error = 2703,

        [ProtoEnum(Name = @"error_id_march_res_no_enough", Value = 2704)]
        error_id_march_res_no_enough = 2704,

        [ProtoEnum(Name = @"error_id_march_tribe_cast_error", Value = 2705)]
        error_id_march_tribe_cast_error = 2705,

        [ProtoEnum(Name = @"error_id_march_hero_energy_no_enough", Value = 2706)]
        error_id_march_hero_energy_no_enough = 2706,

        [ProtoEnum(Name = @"error_id_march_boss_cast_error", Value = 2707)]
        error_id_march_boss_cast_error = 2707,

        [ProtoEnum(Name = @"error_id_march_trade_no_build", Value = 2708)]
        error_id_march_trade_no_build = 2708,

        [ProtoEnum(Name = @"error_id_march_trade_not_friend", Value = 2709)]
        error_id_march_trade_not_friend = 2709,

        [ProtoEnum(Name = @"error_id_march_attack_friend", Value = 2710)]
        error_id_march_attack_friend = 2710,

        [ProtoEnum(Name = @"error_id_march_return_no_march_id", Value = 2711)]
        error_id_march_return_no_march_id = 2711,

        [ProtoEnum(Name = @"error_id_march_return_can_not_return", Value = 2712)]
        error_id_march_return_can_not_return = 2712,

        [ProtoEnum(Name = @"error_id_save_pos_add_pos_error", Value = 2713)]
        error_id_save_pos_add_pos_error = 2713,

        [ProtoEnum(Name = @"error_id_save_pos_repeat_pos", Value = 2714)]
        error_id_save_pos_repeat_pos = 2714,

        [ProtoEnum(Name = @"error_id_find_boss_pos_error", Value = 2715)]
        error_id_find_boss_pos_error = 2715,

        [ProtoEnum(Name = @"error_id_find_boss_level_error", Value = 2716)]
        error_id_find_boss_level_error = 2716,

        [ProtoEnum(Name = @"error_id_find_tribe_pos_error", Value = 2717)]
        error_id_find_tribe_pos_error = 2717,

        [ProtoEnum(Name = @"error_id_find_tribe_level_error", Value = 2718)]
        error_id_find_tribe_level_error = 2718,

        [ProtoEnum(Name = @"error_id_march_transport_res_no_build", Value = 2719)]
        error_id_march_transport_res_no_build = 2719,

        [ProtoEnum(Name = @"error_id_march_transport_res_not_coc", Value = 2720)]
        error_id_march_transport_res_not_coc = 2720,

        [ProtoEnum(Name = @"error_id_march_transport_army_not_coc", Value = 2721)]
        error_id_march_transport_army_not_coc = 2721,

        [ProtoEnum(Name = @"error_id_march_transport_army_has_hero", Value = 2722)]
        error_id_march_transport_army_has_hero = 2722,

        [ProtoEnum(Name = @"error_id_spy_no_building", Value = 2723)]
        error_id_spy_no_building = 2723,

        [ProtoEnum(Name = @"error_id_spy_no_food", Value = 2724)]
        error_id_spy_no_food = 2724,

        [ProtoEnum(Name = @"error_id_march_trade_over_max_count", Value = 2725)]
        error_id_march_trade_over_max_count = 2725,

        [ProtoEnum(Name = @"error_id_march_not_allow_hero", Value = 2726)]
        error_id_march_not_allow_hero = 2726,

        [ProtoEnum(Name = @"error_id_not_league_friend", Value = 2727)]
        error_id_not_league_friend = 2727,

        /// <summary>
        /// Members 2728 to 2732 begin with error_id_league_ although they lie in the 2700 block,
        /// outside the 2400 range where most names with that prefix sit.
        /// </summary>
        [ProtoEnum(Name = @"error_id_league_shop_error", Value = 2728)]
        error_id_league_shop_error = 2728,

        [ProtoEnum(Name = @"error_id_league_shop_itemid_error", Value = 2729)]
        error_id_league_shop_itemid_error = 2729,

        [ProtoEnum(Name = @"error_id_league_shop_item_no_count", Value = 2730)]
        error_id_league_shop_item_no_count = 2730,

        [ProtoEnum(Name = @"error_id_league_shop_cfg_error", Value = 2731)]
        error_id_league_shop_cfg_error = 2731,

        [ProtoEnum(Name = @"error_id_league_no_contribute", Value = 2732)]
        error_id_league_no_contribute = 2732,

        [ProtoEnum(Name = @"error_id_hire_tribe_cap_not_enough", Value = 2733)]
        error_id_hire_tribe_cap_not_enough = 2733,

        [ProtoEnum(Name = @"error_id_rebuild_no_time", Value = 2734)]
        error_id_rebuild_no_time = 2734,

        [ProtoEnum(Name = @"error_id_spy_have_unspy_item_buff", Value = 2735)]
        error_id_spy_have_unspy_item_buff = 2735,

        [ProtoEnum(Name = @"error_id_attack_boss_technology_error", Value = 2736)]
        error_id_attack_boss_technology_error = 2736,

        [ProtoEnum(Name = @"error_id_over_max_hire_league_cap", Value = 2737)]
        error_id_over_max_hire_league_cap = 2737,

        [ProtoEnum(Name = @"error_id_Leauge_exploit_not_enough", Value = 2738)]
        error_id_Leauge_exploit_not_enough = 2738,

        [ProtoEnum(Name = @"error_id_find_res_pos_error", Value = 2739)]
        error_id_find_res_pos_error = 2739,

        [ProtoEnum(Name = @"error_id_find_res_level_error", Value = 2740)]
        error_id_find_res_level_error = 2740,

        [ProtoEnum(Name = @"error_id_march_can_not_speedup", Value = 2741)]
        error_id_march_can_not_speedup = 2741,

        [ProtoEnum(Name = @"error_id_over_max_save_pos", Value = 2742)]
        error_id_over_max_save_pos = 2742,

        [ProtoEnum(Name = @"error_id_march_obj_err", Value = 2743)]
        error_id_march_obj_err = 2743,

        [ProtoEnum(Name = @"error_id_not_find_obj_err", Value = 2744)]
        error_id_not_find_obj_err = 2744,

        [ProtoEnum(Name = @"error_id_no_find_time_err", Value = 2745)]
        error_id_no_find_time_err = 2745,

        [ProtoEnum(Name = @"error_id_march_no_hero", Value = 2746)]
        error_id_march_no_hero = 2746,

        [ProtoEnum(Name = @"error_id_march_army_transport_error", Value = 2747)]
        error_id_march_army_transport_error = 2747,

        [ProtoEnum(Name = @"error_id_mass_march_finish_error", Value = 2748)]
        error_id_mass_march_finish_error = 2748,

        /// <summary>
        /// Value 2749 ends the 2700 block. Values 2750 to 2799 have no member.
        /// </summary>
        [ProtoEnum(Name = @"error_id_rank_count_full_error", Value = 2749)]
        error_id_rank_count_full_error = 2749,

        /// <summary>
        /// The five members from 2800 to 2804 are consecutive. 2805 to 2900 follow with no member.
        /// </summary>
        [ProtoEnum(Name = @"error_id_no_cfg_equipment", Value = 2800)]
        error_id_no_cfg_equipment = 2800,

        [ProtoEnum(Name = @"error_id_no_material", Value = 2801)]
        error_id_no_material = 2801,

        [ProtoEnum(Name = @"error_id_no_equipment", Value = 2802)]
        error_id_no_equipment = 2802,

        [ProtoEnum(Name = @"error_id_no_upgrage_equipment", Value = 2803)]
        error_id_no_upgrage_equipment = 2803,

        [ProtoEnum(Name = @"error_id_no_quenching", Value = 2804)]
        error_id_no_quenching = 2804,

        /// <summary>
        /// Values 2901 to 2903 form a run of three. After it, 2904 to 3000 have no member.
        /// </summary>
        [ProtoEnum(Name = @"error_id_develop_technology_no_cfg", Value = 2901)]
        error_id_develop_technology_no_cfg = 2901,

        [ProtoEnum(Name = @"error_id_develop_technology_pre_err", Value = 2902)]
        error_id_develop_technology_pre_err = 2902,

        [ProtoEnum(Name = @"error_id_technology_developing_now", Value = 2903)]
        error_id_technology_developing_now = 2903,

        /// <summary>
        /// The block from 3001 to 3007 has seven consecutive members, followed by a gap up to 3300.
        /// </summary>
        [ProtoEnum(Name = @"error_id_op_mail_error", Value = 3001)]
        error_id_op_mail_error = 3001,

        [ProtoEnum(Name = @"error_id_op_balck_error", Value = 3002)]
        error_id_op_balck_error = 3002,

        [ProtoEnum(Name = @"error_id_mail_not_exist", Value = 3003)]
        error_id_mail_not_exist = 3003,

        [ProtoEnum(Name = @"error_id_mail_reward_err", Value = 3004)]
        error_id_mail_reward_err = 3004,

        [ProtoEnum(Name = @"error_id_send_mail_to_self", Value = 3005)]
        error_id_send_mail_to_self = 3005,

        [ProtoEnum(Name = @"error_id_size_too_long", Value = 3006)]
        error_id_size_too_long = 3006,

        [ProtoEnum(Name = @"error_id_mail_content_empty", Value = 3007)]
        error_id_mail_content_empty = 3007,

        /// <summary>
        /// The block from 3300 to 3321 has 22 consecutive members. Its names mix hero, equip, job
        /// and prison-related words under the one range.
        /// </summary>
        [ProtoEnum(Name = @"error_id_no_hero", Value = 3300)]
        error_id_no_hero = 3300,

        [ProtoEnum(Name = @"error_id_put_on_equip_no_hero", Value = 3301)]
        error_id_put_on_equip_no_hero = 3301,

        [ProtoEnum(Name = @"error_id_put_on_equip_no_equip", Value = 3302)]
        error_id_put_on_equip_no_equip = 3302,

        [ProtoEnum(Name = @"error_id_put_on_equip_wrong_pos", Value = 3303)]
        error_id_put_on_equip_wrong_pos = 3303,

        [ProtoEnum(Name = @"error_id_take_off_equip_no_hero", Value = 3304)]
        error_id_take_off_equip_no_hero = 3304,

        [ProtoEnum(Name = @"error_id_take_off_equip_no_equip", Value = 3305)]
        error_id_take_off_equip_no_equip = 3305,

        [ProtoEnum(Name = @"error_id_take_off_equip_wrong_pos", Value = 3306)]
        error_id_take_off_equip_wrong_pos = 3306,

        [ProtoEnum(Name = @"error_id_set_job_no_hero", Value = 3307)]
        error_id_set_job_no_hero = 3307,

        [ProtoEnum(Name = @"error_id_hero_skill_pos", Value = 3308)]
        error_id_hero_skill_pos = 3308,

        [ProtoEnum(Name = @"error_id_hero_cfg_error", Value = 3309)]
        error_id_hero_cfg_error = 3309,

        [ProtoEnum(Name = @"error_id_hero_no_skillpoint", Value = 3310)]
        error_id_hero_no_skillpoint = 3310,

        [ProtoEnum(Name = @"error_id_hero_skillpoint_max", Value = 3311)]
        error_id_hero_skillpoint_max = 3311,

        [ProtoEnum(Name = @"error_id_job_lock", Value = 3312)]
        error_id_job_lock = 3312,

        [ProtoEnum(Name = @"error_id_job_id_error", Value = 3313)]
        error_id_job_id_error = 3313,

        [ProtoEnum(Name = @"error_id_job_hero_on", Value = 3314)]
        error_id_job_hero_on = 3314,

        [ProtoEnum(Name = @"error_id_hero_name_exist", Value = 3315)]
        error_id_hero_name_exist = 3315,

        [ProtoEnum(Name = @"error_id_equippos_unlock", Value = 3316)]
        error_id_equippos_unlock = 3316,

        [ProtoEnum(Name = @"error_id_equip_has_put", Value = 3317)]
        error_id_equip_has_put = 3317,

        [ProtoEnum(Name = @"error_id_job_city_error", Value = 3318)]
        error_id_job_city_error = 3318,

        [ProtoEnum(Name = @"error_id_not_find_hero_in_prison", Value = 3319)]
        error_id_not_find_hero_in_prison = 3319,

        [ProtoEnum(Name = @"error_id_hero_in_prion", Value = 3320)]
        error_id_hero_in_prion = 3320,

        [ProtoEnum(Name = @"error_id_prion_have_hero_no_peace", Value = 3321)]
        error_id_prion_have_hero_no_peace = 3321,

        /// <summary>
        /// Values 3501 to 3506 form six consecutive members. Their names mostly contain task, and
        /// numbers 3322 to 3500 are unnamed.
        /// </summary>
        [ProtoEnum(Name = @"error_id_task_no_finish", Value = 3501)]
        error_id_task_no_finish = 3501,

        [ProtoEnum(Name = @"error_id_task_no_task", Value = 3502)]
        error_id_task_no_task = 3502,

        [ProtoEnum(Name = @"error_id_task_no_config", Value = 3503)]
        error_id_task_no_config = 3503,

        [ProtoEnum(Name = @"error_id_start_task_no_task", Value = 3504)]
        error_id_start_task_no_task = 3504,

        [ProtoEnum(Name = @"error_id_start_task_state_error", Value = 3505)]
        error_id_start_task_state_error = 3505,

        [ProtoEnum(Name = @"error_id_no_memory_task", Value = 3506)]
        error_id_no_memory_task = 3506,

        /// <summary>
        /// The block from 3701 to 3707 has seven consecutive members. 3708 to 4000 have no member.
        /// </summary>
        [ProtoEnum(Name = @"error_id_relic_cfg_error", Value = 3701)]
        error_id_relic_cfg_error = 3701,

        [ProtoEnum(Name = @"error_id_relic_no_level", Value = 3702)]
        error_id_relic_no_level = 3702,

        [ProtoEnum(Name = @"error_id_reward_type_error", Value = 3703)]
        error_id_reward_type_error = 3703,

        [ProtoEnum(Name = @"error_id_not_hold_relic", Value = 3704)]
        error_id_not_hold_relic = 3704,

        [ProtoEnum(Name = @"error_id_relic_aready_worship", Value = 3705)]
        error_id_relic_aready_worship = 3705,

        [ProtoEnum(Name = @"error_id_no_relic", Value = 3706)]
        error_id_no_relic = 3706,

        [ProtoEnum(Name = @"error_id_libram_item_not_enough", Value = 3707)]
        error_id_libram_item_not_enough = 3707,

        /// <summary>
        /// Values 4001 and 4002 are the only members between 3708 and 4100.
        /// </summary>
        [ProtoEnum(Name = @"error_id_reserve_cd", Value = 4001)]
        error_id_reserve_cd = 4001,

        [ProtoEnum(Name = @"error_id_reserve_over_max", Value = 4002)]
        error_id_reserve_over_max = 4002,

        /// <summary>
        /// The block from 4101 to 4133 has 33 consecutive members, and most names begin with
        /// error_id_magic. Member 4119, error_id_has_magic_buf, and member 4125,
        /// error_id_mass_no_time, sit in this run without that prefix.
        /// </summary>
        [ProtoEnum(Name = @"error_id_magic_error", Value = 4101)]
        error_id_magic_error = 4101,

        [ProtoEnum(Name = @"error_id_magic_no_cfg", Value = 4102)]
        error_id_magic_no_cfg = 4102,

        [ProtoEnum(Name = @"error_id_magic_unlocked", Value = 4103)]
        error_id_magic_unlocked = 4103,

        [ProtoEnum(Name = @"error_id_magic_no_card", Value = 4104)]
        error_id_magic_no_card = 4104,

        [ProtoEnum(Name = @"error_id_magic_no_mochen", Value = 4105)]
        error_id_magic_no_mochen = 4105,

        [ProtoEnum(Name = @"error_id_magic_no_building", Value = 4106)]
        error_id_magic_no_building = 4106,

        [ProtoEnum(Name = @"error_id_magic_level_over_max", Value = 4107)]
        error_id_magic_level_over_max = 4107,

        [ProtoEnum(Name = @"error_id_magic_preparing", Value = 4108)]
        error_id_magic_preparing = 4108,

        [ProtoEnum(Name = @"error_id_magic_prepared", Value = 4109)]
        error_id_magic_prepared = 4109,

        [ProtoEnum(Name = @"error_id_magic_locked", Value = 4110)]
        error_id_magic_locked = 4110,

        [ProtoEnum(Name = @"error_id_magic_no_prepare", Value = 4111)]
        error_id_magic_no_prepare = 4111,

        [ProtoEnum(Name = @"error_id_magic_target_already", Value = 4112)]
        error_id_magic_target_already = 4112,

        [ProtoEnum(Name = @"error_id_magic_enemy_peace", Value = 4113)]
        error_id_magic_enemy_peace = 4113,

        [ProtoEnum(Name = @"error_id_magic_no_mana", Value = 4114)]
        error_id_magic_no_mana = 4114,

        [ProtoEnum(Name = @"error_id_magic_target_type", Value = 4115)]
        error_id_magic_target_type = 4115,

        [ProtoEnum(Name = @"error_id_magic_castle_no_move", Value = 4116)]
        error_id_magic_castle_no_move = 4116,

        [ProtoEnum(Name = @"error_id_magic_no_power", Value = 4117)]
        error_id_magic_no_power = 4117,

        [ProtoEnum(Name = @"error_id_magic_no_level_up", Value = 4118)]
        error_id_magic_no_level_up = 4118,

        [ProtoEnum(Name = @"error_id_has_magic_buf", Value = 4119)]
        error_id_has_magic_buf = 4119,

        [ProtoEnum(Name = @"error_id_magic_no_hero_march", Value = 4120)]
        error_id_magic_no_hero_march = 4120,

        [ProtoEnum(Name = @"error_id_magic_no_march", Value = 4121)]
        error_id_magic_no_march = 4121,

        [ProtoEnum(Name = @"error_id_magic_no_aid", Value = 4122)]
        error_id_magic_no_aid = 4122,

        [ProtoEnum(Name = @"error_id_magic_can_not_mass", Value = 4123)]
        error_id_magic_can_not_mass = 4123,

        [ProtoEnum(Name = @"error_id_magic_can_not_beattack_and_march", Value = 4124)]
        error_id_magic_can_not_beattack_and_march = 4124,

        /// <summary>
        /// Names involving mass appear at 2748, 4123 and here at 4125. Each is its own number in a
        /// different place.
        /// </summary>
        [ProtoEnum(Name = @"error_id_mass_no_time", Value = 4125)]
        error_id_mass_no_time = 4125,

        [ProtoEnum(Name = @"error_id_magic_box_full", Value = 4126)]
        error_id_magic_box_full = 4126,

        [ProtoEnum(Name = @"error_id_magic_box_empty", Value = 4127)]
        error_id_magic_box_empty = 4127,

        [ProtoEnum(Name = @"error_id_magic_box_not_get", Value = 4128)]
        error_id_magic_box_not_get = 4128,

        [ProtoEnum(Name = @"error_id_magic_box_none", Value = 4129)]
        error_id_magic_box_none = 4129,

        [ProtoEnum(Name = @"error_id_magic_no_building_task", Value = 4130)]
        error_id_magic_no_building_task = 4130,

        [ProtoEnum(Name = @"error_id_magic_no_developing_task", Value = 4131)]
        error_id_magic_no_developing_task = 4131,

        [ProtoEnum(Name = @"error_id_magic_no_training_task", Value = 4132)]
        error_id_magic_no_training_task = 4132,

        [ProtoEnum(Name = @"error_id_magic_no_march_queue", Value = 4133)]
        error_id_magic_no_march_queue = 4133,

        /// <summary>
        /// A gap from 4134 to 4149 separates the magic run from these four chat-related members,
        /// 4150 to 4153. The next member after them is 4301.
        /// </summary>
        [ProtoEnum(Name = @"error_id_chat_unkonw_type", Value = 4150)]
        error_id_chat_unkonw_type = 4150,

        [ProtoEnum(Name = @"error_id_chat_too_quik", Value = 4151)]
        error_id_chat_too_quik = 4151,

        [ProtoEnum(Name = @"error_id_chat_level_err", Value = 4152)]
        error_id_chat_level_err = 4152,

        [ProtoEnum(Name = @"error_id_chat_forbit_err", Value = 4153)]
        error_id_chat_forbit_err = 4153,

        /// <summary>
        /// The block from 4301 to 4307 has seven consecutive members. 4308 to 4400 are unnamed.
        /// </summary>
        [ProtoEnum(Name = @"error_id_policies_cfg_error", Value = 4301)]
        error_id_policies_cfg_error = 4301,

        [ProtoEnum(Name = @"error_id_policies_pre_error", Value = 4302)]
        error_id_policies_pre_error = 4302,

        [ProtoEnum(Name = @"error_id_policies_school_level_no_enough", Value = 4303)]
        error_id_policies_school_level_no_enough = 4303,

        [ProtoEnum(Name = @"error_id_policies_culture_no_enough", Value = 4304)]
        error_id_policies_culture_no_enough = 4304,

        [ProtoEnum(Name = @"error_id_policies_reform_cd_error", Value = 4305)]
        error_id_policies_reform_cd_error = 4305,

        [ProtoEnum(Name = @"error_id_policies_reform_no_develop", Value = 4306)]
        error_id_policies_reform_no_develop = 4306,

        [ProtoEnum(Name = @"error_id_policies_reform_is_active", Value = 4307)]
        error_id_policies_reform_is_active = 4307,

        /// <summary>
        /// Values 4401 to 4404 form four consecutive members. The next member is 4501.
        /// </summary>
        [ProtoEnum(Name = @"error_id_sevenday_day_err", Value = 4401)]
        error_id_sevenday_day_err = 4401,

        [ProtoEnum(Name = @"error_id_sevenday_goal_err", Value = 4402)]
        error_id_sevenday_goal_err = 4402,

        [ProtoEnum(Name = @"error_id_sevenday_get_timeout", Value = 4403)]
        error_id_sevenday_get_timeout = 4403,

        [ProtoEnum(Name = @"error_id_sevenday_not_finish", Value = 4404)]
        error_id_sevenday_not_finish = 4404,

        /// <summary>
        /// The block from 4501 to 4510 has ten consecutive members. Two of them, 4505 and 4507,
        /// carry the error_id_league_ prefix that otherwise belongs mostly to the 2400 and 2700
        /// blocks.
        /// </summary>
        [ProtoEnum(Name = @"error_id_no_zone_error", Value = 4501)]
        error_id_no_zone_error = 4501,

        [ProtoEnum(Name = @"error_id_shop_cfg_error", Value = 4502)]
        error_id_shop_cfg_error = 4502,

        [ProtoEnum(Name = @"error_id_zone_no_item_error", Value = 4503)]
        error_id_zone_no_item_error = 4503,

        [ProtoEnum(Name = @"error_id_person_buy_times_error", Value = 4504)]
        error_id_person_buy_times_error = 4504,

        [ProtoEnum(Name = @"error_id_league_buy_times_error", Value = 4505)]
        error_id_league_buy_times_error = 4505,

        [ProtoEnum(Name = @"error_id_no_league_occupy", Value = 4506)]
        error_id_no_league_occupy = 4506,

        [ProtoEnum(Name = @"error_id_league_occupy_error", Value = 4507)]
        error_id_league_occupy_error = 4507,

        [ProtoEnum(Name = @"error_id_zone_goods_no_enough", Value = 4508)]
        error_id_zone_goods_no_enough = 4508,

        [ProtoEnum(Name = @"error_id_zone_peace", Value = 4509)]
        error_id_zone_peace = 4509,

        [ProtoEnum(Name = @"error_id_not_hold_zone", Value = 4510)]
        error_id_not_hold_zone = 4510,

        /// <summary>
        /// The block from 4701 to 4711 has 11 consecutive members. Sign, first-pay and liveness
        /// names share it: 4701 to 4705, 4706 to 4709, and 4710 to 4711.
        /// </summary>
        [ProtoEnum(Name = @"error_id_sign_info_error", Value = 4701)]
        error_id_sign_info_error = 4701,

        [ProtoEnum(Name = @"error_id_sign_player_level_not_enough", Value = 4702)]
        error_id_sign_player_level_not_enough = 4702,

        [ProtoEnum(Name = @"error_id_sign_cfg_err", Value = 4703)]
        error_id_sign_cfg_err = 4703,

        [ProtoEnum(Name = @"error_id_aready_get_sign_reward", Value = 4704)]
        error_id_aready_get_sign_reward = 4704,

        [ProtoEnum(Name = @"error_id_csign_count_not_enough", Value = 4705)]
        error_id_csign_count_not_enough = 4705,

        [ProtoEnum(Name = @"error_id_first_pay_player_level_not_enough", Value = 4706)]
        error_id_first_pay_player_level_not_enough = 4706,

        [ProtoEnum(Name = @"error_id_not_finish_first_pay", Value = 4707)]
        error_id_not_finish_first_pay = 4707,

        [ProtoEnum(Name = @"error_id_aready_get_first_pay_reward", Value = 4708)]
        error_id_aready_get_first_pay_reward = 4708,

        [ProtoEnum(Name = @"error_id_first_pay_cfg_err", Value = 4709)]
        error_id_first_pay_cfg_err = 4709,

        [ProtoEnum(Name = @"error_id_active_value_not_enought", Value = 4710)]
        error_id_active_value_not_enought = 4710,

        [ProtoEnum(Name = @"error_id_liveness_reward_aready_get", Value = 4711)]
        error_id_liveness_reward_aready_get = 4711,

        /// <summary>
        /// The final block runs from 5001 to 5005. Nothing below it is numbered above 4711, so 4712
        /// to 5000 are unnamed.
        /// </summary>
        [ProtoEnum(Name = @"error_id_payid_cfg_error", Value = 5001)]
        error_id_payid_cfg_error = 5001,

        [ProtoEnum(Name = @"error_id_permanent_cfg_error", Value = 5002)]
        error_id_permanent_cfg_error = 5002,

        [ProtoEnum(Name = @"error_id_time_gift_cfg_error", Value = 5003)]
        error_id_time_gift_cfg_error = 5003,

        [ProtoEnum(Name = @"error_id_gift_item_str_error", Value = 5004)]
        error_id_gift_item_str_error = 5004,

        /// <summary>
        /// Value 5005 is the largest in the enum, and this last member has no trailing comma. A
        /// member appended after it needs a comma here and a number not already taken, since the
        /// ascending values above never repeat.
        /// </summary>
        [ProtoEnum(Name = @"error_id_privilege_error", Value = 5005)]
        error_id_privilege_error = 5005
    }
}
