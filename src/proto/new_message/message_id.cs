/*
 * Assigns each packet kind exchanged with the server a fixed integer id, and marks the enum for
 * protobuf-net so the same numbers serve as protobuf enum values named message_id. Every member
 * states its number twice, in its ProtoEnum attribute and as its own value, and the two match
 * throughout, so a change to one must go to the other. Values rise strictly down the list from
 * 1001 to 6004, so none repeats, though many ids in that range are unassigned. Pairing goes by
 * number, not name, so position and gaps matter. The value 0 names no member, so a default
 * message_id matches no packet.
 */
namespace proto.new_message{

	/// <summary>
	/// Packet ids, one per message class and named after it. A response's id is its request's id
	/// plus one (NetMgr.ProcessReceiveMsg looks up protocolID - 1), so the id after a request is
	/// left free when no response class exists. Notifications have ids of their own, never one
	/// after a request. Ids are grouped by module in blocks of a hundred.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"message_id")]
	public enum message_id
	{
		// login and session
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_version_request", Value = 1001)]
		c2s_version_request = 1001,
		/// <summary>
		/// This is the first pair of the login block: 1001 + 1 = 1002, so this response answers
		/// c2s_version_request. Up to 1012, requests here sit on odd ids and responses on even
		/// ones. That parity only follows from starting at 1001 and stepping by two. Later blocks
		/// shift it, so parity alone cannot tell a request from a response.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_version_response", Value = 1002)]
		s2c_version_response = 1002,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_login_requestEx", Value = 1003)]
		c2s_login_requestEx = 1003,
		/// <summary>
		/// The login pair takes 1003/1004 and account registration takes 1005/1006. Each response
		/// id is exactly one past its request, with no other member between them.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_login_responseEx", Value = 1004)]
		s2c_login_responseEx = 1004,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_account_register_request", Value = 1005)]
		c2s_account_register_request = 1005,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_account_register_response", Value = 1006)]
		s2c_account_register_response = 1006,
		/// <summary>
		/// Logging into the game uses 1007/1008 and the heartbeat uses 1009/1010. Inserting a
		/// member between two ids of a pair would break their one-apart spacing, so new members go
		/// after the block or into unassigned ids.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_login_game_request", Value = 1007)]
		c2s_login_game_request = 1007,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_login_game_response", Value = 1008)]
		s2c_login_game_response = 1008,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_heartbeat_request", Value = 1009)]
		c2s_heartbeat_request = 1009,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_heartbeat_response", Value = 1010)]
		s2c_heartbeat_response = 1010,
		/// <summary>
		/// The configuration fetch pair is 1011/1012, the last pair of the unbroken odd-request run
		/// that starts at 1001.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_config_request", Value = 1011)]
		c2s_get_config_request = 1011,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_config_response", Value = 1012)]
		s2c_get_config_response = 1012,
		/// <summary>
		/// c2s_ClientGameReady_request takes 1013 and leaves 1014 unassigned. A reply added for it
		/// must take 1014, so that subtracting one from its id lands on 1013.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_ClientGameReady_request", Value = 1013)]
		c2s_ClientGameReady_request = 1013,
		/// <summary>
		/// c2s_mobile_data_request (1015) and c2s_recreate_role_request (1017) are further requests
		/// with no member after them. Their following ids, 1016 and 1018, stay empty for the same
		/// reason.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_mobile_data_request", Value = 1015)]
		c2s_mobile_data_request = 1015,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_recreate_role_request", Value = 1017)]
		c2s_recreate_role_request = 1017,
		/// <summary>
		/// Both of these members carry the s2c prefix, yet they occupy a request/response pair of
		/// ids. By number, 1020 - 1 = 1019 pairs s2c_upload_log_cmdresp with s2c_server_upload_req.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_server_upload_req", Value = 1019)]
		s2c_server_upload_req = 1019,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_upload_log_cmdresp", Value = 1020)]
		s2c_upload_log_cmdresp = 1020,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_event_response", Value = 1022)]
		s2c_event_response = 1022,
		/// <summary>
		/// s2c_server_status_notify at 1023 follows a response, not a request. The notifications at
		/// 1026, 1027 and 1028 likewise follow a response or another notification, never a request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_server_status_notify", Value = 1023)]
		s2c_server_status_notify = 1023,
		/// <summary>
		/// c2s_Client_Active_Request (1024) and s2c_Client_Active_Response (1025) form a pair whose
		/// request sits on an even id. This is because the notification at 1023 shifted the
		/// sequence by one.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Client_Active_Request", Value = 1024)]
		c2s_Client_Active_Request = 1024,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Client_Active_Response", Value = 1025)]
		s2c_Client_Active_Response = 1025,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_login_kick_notify", Value = 1026)]
		s2c_login_kick_notify = 1026,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_version_notify", Value = 1027)]
		s2c_version_notify = 1027,
		/// <summary>
		/// 1028 ends the login block, and ids 1029 to 2400 are unused by this enum. A new login
		/// pair appended here would take 1029/1030.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_system_announcement_ntf", Value = 1028)]
		s2c_system_announcement_ntf = 1028,

		// league
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_get_castle_request", Value = 2401)]
		c2s_league_get_castle_request = 2401,
		/// <summary>
		/// League ids open at 2401 with requests on odd ids, so 2401 + 1 = 2402 answers the league
		/// castle fetch. The block runs past 2500 up to 2538, so the hundreds digit alone does not
		/// identify the module.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_get_castle_response", Value = 2402)]
		s2c_league_get_castle_response = 2402,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_create_castle_request", Value = 2403)]
		c2s_league_create_castle_request = 2403,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_create_castle_response", Value = 2404)]
		s2c_league_create_castle_response = 2404,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_castle_rebuild_request", Value = 2405)]
		c2s_league_castle_rebuild_request = 2405,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_castle_rebuild_reponse", Value = 2406)]
		s2c_league_castle_rebuild_reponse = 2406,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_attr_request", Value = 2407)]
		c2s_league_attr_request = 2407,
		/// <summary>
		/// s2c_league_attr_response_ntf holds the response slot 2408 = 2407 + 1, so it answers
		/// c2s_league_attr_request even though its name also ends in ntf.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_attr_response_ntf", Value = 2408)]
		s2c_league_attr_response_ntf = 2408,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_upgrade_request", Value = 2409)]
		c2s_league_upgrade_request = 2409,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_upgrade_response", Value = 2410)]
		s2c_league_upgrade_response = 2410,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_build_upgrade_request", Value = 2411)]
		c2s_league_build_upgrade_request = 2411,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_build_upgrade_response", Value = 2412)]
		s2c_league_build_upgrade_response = 2412,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_set_league_target_tech_request", Value = 2413)]
		c2s_set_league_target_tech_request = 2413,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_set_league_target_tech_response", Value = 2414)]
		s2c_set_league_target_tech_response = 2414,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_refulsh_league_system_tech_request", Value = 2415)]
		c2s_refulsh_league_system_tech_request = 2415,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_refulsh_league_system_tech_response", Value = 2416)]
		s2c_refulsh_league_system_tech_response = 2416,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_upgrade_league_tech_request", Value = 2417)]
		c2s_upgrade_league_tech_request = 2417,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_upgrade_league_tech_response", Value = 2418)]
		s2c_upgrade_league_tech_response = 2418,
		/// <summary>
		/// Pairs continue without gaps from 2409/2410 through 2471/2472. Each request is odd and
		/// its response is the next even id, for example 2419 + 1 = 2420 for the technology base
		/// info pair.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_technology_base_info_request", Value = 2419)]
		c2s_league_technology_base_info_request = 2419,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_technology_base_info_response", Value = 2420)]
		s2c_league_technology_base_info_response = 2420,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_coord_request", Value = 2421)]
		c2s_league_coord_request = 2421,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_coord_response", Value = 2422)]
		s2c_league_coord_response = 2422,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_all_league_technology_request", Value = 2423)]
		c2s_all_league_technology_request = 2423,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_all_league_technology_response", Value = 2424)]
		s2c_all_league_technology_response = 2424,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_resource_trade_pre_request", Value = 2425)]
		c2s_resource_trade_pre_request = 2425,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_resource_trade_pre_response", Value = 2426)]
		s2c_resource_trade_pre_response = 2426,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_donate_info_request", Value = 2427)]
		c2s_league_donate_info_request = 2427,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_donate_info_response", Value = 2428)]
		s2c_league_donate_info_response = 2428,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_order_list_request", Value = 2429)]
		c2s_order_list_request = 2429,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_order_list_response", Value = 2430)]
		s2c_order_list_response = 2430,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_log_list_request", Value = 2431)]
		c2s_log_list_request = 2431,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_log_list_response", Value = 2432)]
		s2c_log_list_response = 2432,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_self_order_rank_request", Value = 2433)]
		c2s_self_order_rank_request = 2433,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_self_order_rank_response", Value = 2434)]
		s2c_self_order_rank_response = 2434,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_league_friend_list_request", Value = 2435)]
		c2s_get_league_friend_list_request = 2435,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_league_friend_list_response", Value = 2436)]
		s2c_get_league_friend_list_response = 2436,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_league_enemy_list_request", Value = 2437)]
		c2s_get_league_enemy_list_request = 2437,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_league_enemy_list_response", Value = 2438)]
		s2c_get_league_enemy_list_response = 2438,
		/// <summary>
		/// The peace, war and friendship pairs from 2439 to 2450 follow the same spacing. A
		/// response answers the request directly above it, so the pairs can be reordered only
		/// together with their numbers.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_make_peace_request", Value = 2439)]
		c2s_league_make_peace_request = 2439,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_make_peace_response", Value = 2440)]
		s2c_league_make_peace_response = 2440,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_peace_answer_request", Value = 2441)]
		c2s_league_peace_answer_request = 2441,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_peace_answer_response", Value = 2442)]
		s2c_league_peace_answer_response = 2442,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_declare_war_request", Value = 2443)]
		c2s_league_declare_war_request = 2443,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_declare_war_response", Value = 2444)]
		s2c_league_declare_war_response = 2444,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_make_friendly_request", Value = 2445)]
		c2s_league_make_friendly_request = 2445,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_make_friendly_response", Value = 2446)]
		s2c_league_make_friendly_response = 2446,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_friendly_answer_request", Value = 2447)]
		c2s_league_friendly_answer_request = 2447,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_friendly_answer_response", Value = 2448)]
		s2c_league_friendly_answer_response = 2448,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_relieve_friend_request", Value = 2449)]
		c2s_league_relieve_friend_request = 2449,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_relieve_friend_response", Value = 2450)]
		s2c_league_relieve_friend_response = 2450,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_league_history_war_list_request", Value = 2451)]
		c2s_get_league_history_war_list_request = 2451,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_league_history_war_list_response", Value = 2452)]
		s2c_get_league_history_war_list_response = 2452,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_league_fight_list_request", Value = 2453)]
		c2s_get_league_fight_list_request = 2453,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_league_fight_list_response", Value = 2454)]
		s2c_get_league_fight_list_response = 2454,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_war_record_request", Value = 2455)]
		c2s_league_war_record_request = 2455,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_war_record_response", Value = 2456)]
		s2c_league_war_record_response = 2456,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_build_shop_list_request", Value = 2457)]
		c2s_league_build_shop_list_request = 2457,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_build_shop_list_response", Value = 2458)]
		s2c_league_build_shop_list_response = 2458,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_shop_buy_item_request", Value = 2459)]
		c2s_league_shop_buy_item_request = 2459,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_shop_buy_item_response", Value = 2460)]
		s2c_league_shop_buy_item_response = 2460,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_shop_record_request", Value = 2461)]
		c2s_league_shop_record_request = 2461,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_shop_record_response", Value = 2462)]
		s2c_league_shop_record_response = 2462,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_group_shop_request", Value = 2463)]
		c2s_league_group_shop_request = 2463,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_group_shop_response", Value = 2464)]
		s2c_league_group_shop_response = 2464,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_group_shop_join_request", Value = 2465)]
		c2s_league_group_shop_join_request = 2465,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_group_shop_join_response", Value = 2466)]
		s2c_league_group_shop_join_response = 2466,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_group_shop_member_request", Value = 2467)]
		c2s_league_group_shop_member_request = 2467,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_group_shop_member_response", Value = 2468)]
		s2c_league_group_shop_member_response = 2468,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_help_cont_request", Value = 2469)]
		c2s_league_help_cont_request = 2469,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_help_cont_response", Value = 2470)]
		s2c_league_help_cont_response = 2470,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_impeach_info_request", Value = 2471)]
		c2s_league_impeach_info_request = 2471,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_impeach_info_response", Value = 2472)]
		s2c_league_impeach_info_response = 2472,
		/// <summary>
		/// s2c_league_help_change_time_notify takes 2473, right after the response 2472, which
		/// moves every later league id by one. From 2474 on, league requests sit on even ids and
		/// responses on odd ones. Logic that told requests from responses by parity would misread
		/// this part of the block, because only the one-apart pairing holds throughout.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_help_change_time_notify", Value = 2473)]
		s2c_league_help_change_time_notify = 2473,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_search_player_or_league_request", Value = 2474)]
		c2s_search_player_or_league_request = 2474,
		/// <summary>
		/// Worked example of the shifted run: s2c_search_player_or_league_response is 2475, and
		/// 2475 - 1 = 2474 gives c2s_search_player_or_league_request as its request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_search_player_or_league_response", Value = 2475)]
		s2c_search_player_or_league_response = 2475,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_league_info_request", Value = 2476)]
		c2s_get_league_info_request = 2476,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_league_info_response", Value = 2477)]
		s2c_get_league_info_response = 2477,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_member_list_request", Value = 2478)]
		c2s_league_member_list_request = 2478,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_member_list_response", Value = 2479)]
		s2c_league_member_list_response = 2479,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_barracks_request", Value = 2480)]
		c2s_league_barracks_request = 2480,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_barracks_response", Value = 2481)]
		s2c_league_barracks_response = 2481,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_change_rank_request", Value = 2482)]
		c2s_league_change_rank_request = 2482,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_change_rank_response", Value = 2483)]
		s2c_league_change_rank_response = 2483,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_rank_name_request", Value = 2484)]
		c2s_league_rank_name_request = 2484,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_rank_name_response", Value = 2485)]
		s2c_league_rank_name_response = 2485,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_auto_accept_request", Value = 2486)]
		c2s_league_auto_accept_request = 2486,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_auto_accept_response", Value = 2487)]
		s2c_league_auto_accept_response = 2487,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_remove_member_request", Value = 2488)]
		c2s_league_remove_member_request = 2488,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_remove_member_response", Value = 2489)]
		s2c_league_remove_member_response = 2489,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_destroy_request", Value = 2490)]
		c2s_league_destroy_request = 2490,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_destroy_response", Value = 2491)]
		s2c_league_destroy_response = 2491,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_quit_request", Value = 2492)]
		c2s_league_quit_request = 2492,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_quit_response", Value = 2493)]
		s2c_league_quit_response = 2493,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_join_request", Value = 2494)]
		c2s_league_join_request = 2494,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_join_response", Value = 2495)]
		s2c_league_join_response = 2495,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_rand_list_request", Value = 2496)]
		c2s_league_rand_list_request = 2496,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_rand_list_response", Value = 2497)]
		s2c_league_rand_list_response = 2497,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_create_request", Value = 2498)]
		c2s_league_create_request = 2498,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_create_response", Value = 2499)]
		s2c_league_create_response = 2499,
		/// <summary>
		/// The edit pair at 2500/2501 is still part of the league block even though it crosses into
		/// the 25xx range, and the even-request pattern continues through it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_edit_declar_request", Value = 2500)]
		c2s_league_edit_declar_request = 2500,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_edit_declar_response", Value = 2501)]
		s2c_league_edit_declar_response = 2501,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_help_request", Value = 2502)]
		c2s_league_help_request = 2502,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_help_response", Value = 2503)]
		s2c_league_help_response = 2503,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_block_player_or_league_request", Value = 2504)]
		c2s_block_player_or_league_request = 2504,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_block_player_or_league_response", Value = 2505)]
		s2c_block_player_or_league_response = 2505,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_help_list_request", Value = 2506)]
		c2s_league_help_list_request = 2506,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_help_list_response", Value = 2507)]
		s2c_league_help_list_response = 2507,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_help_all_request", Value = 2508)]
		c2s_league_help_all_request = 2508,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_help_all_response", Value = 2509)]
		s2c_league_help_all_response = 2509,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_invite_request", Value = 2510)]
		c2s_league_invite_request = 2510,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_invite_response", Value = 2511)]
		s2c_league_invite_response = 2511,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_army_color_request", Value = 2512)]
		c2s_league_army_color_request = 2512,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_army_color_response", Value = 2513)]
		s2c_league_army_color_response = 2513,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_language_request", Value = 2514)]
		c2s_league_language_request = 2514,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_language_response", Value = 2515)]
		s2c_league_language_response = 2515,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_flag_request", Value = 2516)]
		c2s_league_flag_request = 2516,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_flag_response", Value = 2517)]
		s2c_league_flag_response = 2517,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_transfer_request", Value = 2518)]
		c2s_league_transfer_request = 2518,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_transfer_response", Value = 2519)]
		s2c_league_transfer_response = 2519,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_gift_list_request", Value = 2520)]
		c2s_league_gift_list_request = 2520,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_gift_list_response", Value = 2521)]
		s2c_league_gift_list_response = 2521,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_gift_receive_request", Value = 2522)]
		c2s_league_gift_receive_request = 2522,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_league_gift_receive_response", Value = 2523)]
		s2c_league_gift_receive_response = 2523,
		/// <summary>
		/// After s2c_league_gift_receive_response at 2523, ids 2524 to 2536 are unused. The impeach
		/// pair resumes at 2537/2538, which puts the request back on an odd id.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_league_impeach_request", Value = 2537)]
		c2s_league_impeach_request = 2537,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_eague_impeach_response", Value = 2538)]
		s2c_eague_impeach_response = 2538,

		// castle and city
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_playerinfo_request", Value = 2601)]
		c2s_playerinfo_request = 2601,
		/// <summary>
		/// Castle and city ids start at 2601. Requests keep odd ids and responses even ones through
		/// 2646, for example 2603 + 1 = 2604 for castle info.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_playerinfo_response", Value = 2602)]
		s2c_playerinfo_response = 2602,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_castleinfo_request", Value = 2603)]
		c2s_castleinfo_request = 2603,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_castleinfo_response", Value = 2604)]
		s2c_castleinfo_response = 2604,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_castle_resoure_request", Value = 2605)]
		c2s_castle_resoure_request = 2605,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_castle_resourece_response", Value = 2606)]
		s2c_castle_resourece_response = 2606,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_tile_build_request", Value = 2607)]
		c2s_tile_build_request = 2607,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_tile_build_response", Value = 2608)]
		s2c_tile_build_response = 2608,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_create_levelup_building_request", Value = 2609)]
		c2s_create_levelup_building_request = 2609,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_create_levelup_building_response", Value = 2610)]
		s2c_create_levelup_building_response = 2610,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_destroy_building_request", Value = 2611)]
		c2s_destroy_building_request = 2611,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_destroy_building_response", Value = 2612)]
		s2c_destroy_building_response = 2612,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_time_queue_request", Value = 2613)]
		c2s_time_queue_request = 2613,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_time_queue_response", Value = 2614)]
		s2c_time_queue_response = 2614,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_unlock_tile_request", Value = 2615)]
		c2s_unlock_tile_request = 2615,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_unlock_tile_response", Value = 2616)]
		s2c_unlock_tile_response = 2616,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_unlock_reward_request", Value = 2617)]
		c2s_unlock_reward_request = 2617,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_unlock_reward_response", Value = 2618)]
		s2c_unlock_reward_response = 2618,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_actualNeed_timegold_request", Value = 2619)]
		c2s_get_actualNeed_timegold_request = 2619,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_actualNeed_timegold_response", Value = 2620)]
		s2c_get_actualNeed_timegold_response = 2620,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_use_timegold_request", Value = 2621)]
		c2s_use_timegold_request = 2621,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_use_timegold_response", Value = 2622)]
		s2c_use_timegold_response = 2622,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_attr_request", Value = 2623)]
		c2s_attr_request = 2623,
		/// <summary>
		/// s2c_attr_response_ntf takes 2624 = 2623 + 1, so, like its league counterpart, it fills
		/// the response slot of c2s_attr_request despite its ntf ending.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_attr_response_ntf", Value = 2624)]
		s2c_attr_response_ntf = 2624,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_castle_upgrage_request", Value = 2625)]
		c2s_castle_upgrage_request = 2625,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_castle_upgrage_response", Value = 2626)]
		s2c_castle_upgrage_response = 2626,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_army_trap_data_request", Value = 2627)]
		c2s_get_army_trap_data_request = 2627,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_army_trap_data_response", Value = 2628)]
		s2c_get_army_trap_data_response = 2628,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_create_fire_army_trap_request", Value = 2629)]
		c2s_create_fire_army_trap_request = 2629,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_create_fire_army_trap_response", Value = 2630)]
		s2c_create_fire_army_trap_response = 2630,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_treat_army_request", Value = 2631)]
		c2s_treat_army_request = 2631,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_treat_army_response", Value = 2632)]
		s2c_treat_army_response = 2632,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_repetition_name_request", Value = 2633)]
		c2s_repetition_name_request = 2633,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_repetition_name_response", Value = 2634)]
		s2c_repetition_name_response = 2634,
		/// <summary>
		/// The castle creation, switch, rebuild and race-change pairs run from 2635 to 2642. Each
		/// holds the spacing that lets a response find its request one id below.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_create_castle_request", Value = 2635)]
		c2s_create_castle_request = 2635,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_create_castle_response", Value = 2636)]
		s2c_create_castle_response = 2636,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_switch_castle_request", Value = 2637)]
		c2s_switch_castle_request = 2637,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_switch_castle_response", Value = 2638)]
		s2c_switch_castle_response = 2638,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_castle_rebuild_request", Value = 2639)]
		c2s_castle_rebuild_request = 2639,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_castle_rebuild_reponse", Value = 2640)]
		s2c_castle_rebuild_reponse = 2640,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_castle_change_race_request", Value = 2641)]
		c2s_castle_change_race_request = 2641,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_castle_change_race_response", Value = 2642)]
		s2c_castle_change_race_response = 2642,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_self_buff_info_request", Value = 2643)]
		c2s_self_buff_info_request = 2643,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_self_buff_info_response", Value = 2644)]
		s2c_self_buff_info_response = 2644,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_city_build_attribute_request", Value = 2645)]
		c2s_get_city_build_attribute_request = 2645,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_city_build_attribute_response", Value = 2646)]
		s2c_get_city_build_attribute_response = 2646,
		/// <summary>
		/// s2c_internal_operate_timeout_notify at 2647 follows the response 2646. From 2648 on,
		/// castle requests therefore sit on even ids and responses on odd ones, as happened in the
		/// league block at 2474.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_internal_operate_timeout_notify", Value = 2647)]
		s2c_internal_operate_timeout_notify = 2647,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_AllCity_army_trap_data_request", Value = 2648)]
		c2s_get_AllCity_army_trap_data_request = 2648,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_AllCity_army_trap_data_response", Value = 2649)]
		s2c_get_AllCity_army_trap_data_response = 2649,
		/// <summary>
		/// Worked example after the shift: s2c_change_name_response is 2651, and 2651 - 1 = 2650
		/// gives c2s_change_name_request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_change_name_request", Value = 2650)]
		c2s_change_name_request = 2650,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_change_name_response", Value = 2651)]
		s2c_change_name_response = 2651,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_reward_info_request", Value = 2652)]
		c2s_get_reward_info_request = 2652,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_reward_info_response", Value = 2653)]
		s2c_get_reward_info_response = 2653,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_attr_comprise_request", Value = 2654)]
		c2s_get_attr_comprise_request = 2654,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_attr_comprise_response", Value = 2655)]
		s2c_get_attr_comprise_response = 2655,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_check_aid_army_request", Value = 2656)]
		c2s_check_aid_army_request = 2656,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_check_aid_army_response", Value = 2657)]
		s2c_check_aid_army_response = 2657,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_aid_army_request", Value = 2658)]
		c2s_get_aid_army_request = 2658,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_aid_army_response", Value = 2659)]
		s2c_get_aid_army_response = 2659,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_aid_army_all_repatriate_request", Value = 2660)]
		c2s_aid_army_all_repatriate_request = 2660,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_aid_army_all_repatriate_response", Value = 2661)]
		s2c_aid_army_all_repatriate_response = 2661,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_single_time_queue_request", Value = 2662)]
		c2s_single_time_queue_request = 2662,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_single_time_queue_response", Value = 2663)]
		s2c_single_time_queue_response = 2663,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_set_config_request", Value = 2664)]
		c2s_set_config_request = 2664,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_set_config_response", Value = 2665)]
		s2c_set_config_response = 2665,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_finish_event_request", Value = 2666)]
		c2s_finish_event_request = 2666,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_finish_event_response", Value = 2667)]
		s2c_finish_event_response = 2667,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_attribute_addition_request", Value = 2668)]
		c2s_attribute_addition_request = 2668,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_attribute_addition_response", Value = 2669)]
		s2c_attribute_addition_response = 2669,
		/// <summary>
		/// c2s_client_upload_request takes 2670 with no member at 2671 after it, and 2672 is also
		/// unassigned.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_client_upload_request", Value = 2670)]
		c2s_client_upload_request = 2670,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Self_City_Buff_Response", Value = 2673)]
		s2c_Self_City_Buff_Response = 2673,
		/// <summary>
		/// c2s_prison_hero_info_request (2674) and its response (2675) keep the even-request
		/// pattern that began at 2648.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_prison_hero_info_request", Value = 2674)]
		c2s_prison_hero_info_request = 2674,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_prison_hero_info_response", Value = 2675)]
		s2c_prison_hero_info_response = 2675,
		/// <summary>
		/// s2c_internal_operate_time_change_notify closes the castle block at 2676. Since 2676 - 1
		/// = 2675 is a response, no request is one id below it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_internal_operate_time_change_notify", Value = 2676)]
		s2c_internal_operate_time_change_notify = 2676,

		// map and march
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_enter_map_request", Value = 2701)]
		c2s_enter_map_request = 2701,
		/// <summary>
		/// Map and march ids start at 2701 with odd requests, so 2701 + 1 = 2702 answers entering
		/// the map, and 2703/2704 covers moving it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_enter_map_response", Value = 2702)]
		s2c_enter_map_response = 2702,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_move_map_request", Value = 2703)]
		c2s_move_map_request = 2703,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_move_map_response", Value = 2704)]
		s2c_move_map_response = 2704,
		/// <summary>
		/// c2s_leave_map_request takes 2705 and leaves 2706 unassigned. The next request, 2707,
		/// therefore stays on an odd id.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_leave_map_request", Value = 2705)]
		c2s_leave_map_request = 2705,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_map_march_request", Value = 2707)]
		c2s_map_march_request = 2707,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_map_march_response", Value = 2708)]
		s2c_map_march_response = 2708,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_march_request", Value = 2709)]
		c2s_march_request = 2709,
		/// <summary>
		/// c2s_march_response holds 2710 = 2709 + 1, the response slot for c2s_march_request, so
		/// its pairing follows its number whatever its prefix. The mass members at 2740, 2742 and
		/// 2744 have the same shape, each one past a c2s request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_march_response", Value = 2710)]
		c2s_march_response = 2710,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_March_Info_Request", Value = 2711)]
		c2s_March_Info_Request = 2711,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_March_Info_Response", Value = 2712)]
		s2c_March_Info_Response = 2712,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_marching_return_request", Value = 2713)]
		c2s_marching_return_request = 2713,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_marching_return_response", Value = 2714)]
		s2c_marching_return_response = 2714,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Find_TarPoint_Request", Value = 2715)]
		c2s_Find_TarPoint_Request = 2715,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Find_TarPoint_Response", Value = 2716)]
		s2c_Find_TarPoint_Response = 2716,
		/// <summary>
		/// c2s_Find_Empty_Cell_Point_Request takes 2717 and leaves 2718 free. The league castle
		/// point pair then picks up at 2719/2720 with its request still on an odd id.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Find_Empty_Cell_Point_Request", Value = 2717)]
		c2s_Find_Empty_Cell_Point_Request = 2717,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_LeagueCastle_Empty_Point_Request", Value = 2719)]
		c2s_Get_LeagueCastle_Empty_Point_Request = 2719,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Get_LeagueCastle_Empty_Point_Response", Value = 2720)]
		s2c_Get_LeagueCastle_Empty_Point_Response = 2720,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_mappoint_detail_request", Value = 2721)]
		c2s_mappoint_detail_request = 2721,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_mappoint_detail_response", Value = 2722)]
		s2c_mappoint_detail_response = 2722,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_outside_resource_request", Value = 2723)]
		c2s_outside_resource_request = 2723,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_outside_resource_response", Value = 2724)]
		s2c_outside_resource_response = 2724,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_WorldBoss_Order_request", Value = 2725)]
		c2s_WorldBoss_Order_request = 2725,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_WorldBoss_Order_response", Value = 2726)]
		s2c_WorldBoss_Order_response = 2726,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_CollectType_Request", Value = 2727)]
		c2s_Get_CollectType_Request = 2727,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Get_CollectType_Response", Value = 2728)]
		s2c_Get_CollectType_Response = 2728,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Op_CollectType_Request", Value = 2729)]
		c2s_Op_CollectType_Request = 2729,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Op_CollectType_Response", Value = 2730)]
		s2c_Op_CollectType_Response = 2730,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_TarPoint_Request", Value = 2731)]
		c2s_Get_TarPoint_Request = 2731,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Get_TarPoint_Response", Value = 2732)]
		s2c_Get_TarPoint_Response = 2732,
		/// <summary>
		/// s2c_new_mapobj_notify (2733) follows the response 2732, and s2c_change_mapobj_notify
		/// (2734) follows that notification, so neither id is one past a request. Because two ids
		/// were used here, the spy info pair at 2735/2736 keeps its request odd.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_new_mapobj_notify", Value = 2733)]
		s2c_new_mapobj_notify = 2733,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_change_mapobj_notify", Value = 2734)]
		s2c_change_mapobj_notify = 2734,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_March_Spy_Info_Request", Value = 2735)]
		c2s_March_Spy_Info_Request = 2735,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_March_Spy_Info_Response", Value = 2736)]
		s2c_March_Spy_Info_Response = 2736,
		/// <summary>
		/// Two more notifications, 2737 and 2738, follow the spy response. The mass creation
		/// request then lands back on an odd id, 2739.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_marching_return_notify", Value = 2737)]
		s2c_marching_return_notify = 2737,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_marchinging_event_notify", Value = 2738)]
		s2c_marchinging_event_notify = 2738,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Create_Mass_Request", Value = 2739)]
		c2s_Create_Mass_Request = 2739,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Create_Mass_response", Value = 2740)]
		c2s_Create_Mass_response = 2740,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_Mass_Request", Value = 2741)]
		c2s_Get_Mass_Request = 2741,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_Mass_response", Value = 2742)]
		c2s_Get_Mass_response = 2742,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Join_Mass_request", Value = 2743)]
		c2s_Join_Mass_request = 2743,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Join_Mass_response", Value = 2744)]
		c2s_Join_Mass_response = 2744,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Mass_Operation_request", Value = 2745)]
		c2s_Mass_Operation_request = 2745,
		/// <summary>
		/// The mass operation pair (2745/2746), the target map info pair (2747/2748) and the map
		/// view pair (2749/2750) continue the odd-request run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Mass_Operation_response", Value = 2746)]
		s2c_Mass_Operation_response = 2746,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_targert_mapinfo_request", Value = 2747)]
		c2s_get_targert_mapinfo_request = 2747,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_targert_mapinfo_response", Value = 2748)]
		s2c_get_targert_mapinfo_response = 2748,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_MapView_request", Value = 2749)]
		c2s_Get_MapView_request = 2749,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Get_MapView_response", Value = 2750)]
		s2c_Get_MapView_response = 2750,
		/// <summary>
		/// Notifications 2751 and 2752 follow the map view response 2750. The zone army pair at
		/// 2753/2754 keeps the odd-request pattern, and two more notifications take 2755 and 2756.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_marching_disappear_notify", Value = 2751)]
		s2c_marching_disappear_notify = 2751,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_move_out_castle_notify", Value = 2752)]
		s2c_move_out_castle_notify = 2752,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_zone_army_info_request", Value = 2753)]
		c2s_zone_army_info_request = 2753,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_zone_army_info_response", Value = 2754)]
		s2c_zone_army_info_response = 2754,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_move_in_castle_notify", Value = 2755)]
		s2c_move_in_castle_notify = 2755,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_move_self_castle_notify", Value = 2756)]
		s2c_move_self_castle_notify = 2756,
		/// <summary>
		/// The continue-march pair sits at 2757/2758 after those notifications, with its request on
		/// an odd id.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_goon_march_Request", Value = 2757)]
		c2s_goon_march_Request = 2757,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_goon_march_Response", Value = 2758)]
		s2c_goon_march_Response = 2758,
		/// <summary>
		/// From 2759 to 2763 only notifications remain, five in a row. Each is placed after a
		/// response or another notification, so none is one past a request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_marchinging_self_event_notify", Value = 2759)]
		s2c_marchinging_self_event_notify = 2759,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_marchinging_related_event_notify", Value = 2760)]
		s2c_marchinging_related_event_notify = 2760,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_March_Alarm_Notify", Value = 2761)]
		s2c_March_Alarm_Notify = 2761,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_March_Change_Alarm_Notify", Value = 2762)]
		s2c_March_Change_Alarm_Notify = 2762,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_march_arrive_ntf", Value = 2763)]
		s2c_march_arrive_ntf = 2763,
		/// <summary>
		/// c2s_self_magic_tower_info_request opens the 28xx range at 2801.
		/// s2c_self_magic_tower_info_response at 2802, the first member below, answers it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_self_magic_tower_info_request", Value = 2801)]
		c2s_self_magic_tower_info_request = 2801,

		// magic
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_self_magic_tower_info_response", Value = 2802)]
		s2c_self_magic_tower_info_response = 2802,
		/// <summary>
		/// The magic box pairs run 2803/2804 and 2805/2806, and the card replacement help pair runs
		/// 2807/2808, all with odd requests.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_box_info_request", Value = 2803)]
		c2s_get_box_info_request = 2803,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_box_info_response", Value = 2804)]
		s2c_get_box_info_response = 2804,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Open_Magic_Box_Request", Value = 2805)]
		c2s_Open_Magic_Box_Request = 2805,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Open_Magic_Box_Response", Value = 2806)]
		s2c_Open_Magic_Box_Response = 2806,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_replace_card_help_request", Value = 2807)]
		c2s_get_replace_card_help_request = 2807,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_replace_card_help_response", Value = 2808)]
		s2c_get_replace_card_help_response = 2808,
		/// <summary>
		/// Notifications 2809 and 2810 follow the response 2808. Because two ids were used, the
		/// next request, 2811, stays odd.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_edit_magic_tower_notify", Value = 2809)]
		s2c_edit_magic_tower_notify = 2809,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_finish_perpare_notify", Value = 2810)]
		s2c_finish_perpare_notify = 2810,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_card_stars_time_request", Value = 2811)]
		c2s_card_stars_time_request = 2811,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_card_stars_time_response", Value = 2812)]
		s2c_card_stars_time_response = 2812,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_card_help_request", Value = 2813)]
		c2s_card_help_request = 2813,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_card_help_response", Value = 2814)]
		s2c_card_help_response = 2814,
		/// <summary>
		/// After the card help pair 2813/2814, id 2815 is skipped and requests move to even ids
		/// from 2816. The response at 2817 spells its name with different letter case from its
		/// request, but the ids, 2816 + 1 = 2817, are what pair them.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_self_release_magic_Info_request", Value = 2816)]
		c2s_self_release_magic_Info_request = 2816,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_self_release_magic_info_response", Value = 2817)]
		s2c_self_release_magic_info_response = 2817,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_delete_ready_card_request", Value = 2818)]
		c2s_delete_ready_card_request = 2818,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_delete_ready_card_response", Value = 2819)]
		s2c_delete_ready_card_response = 2819,
		/// <summary>
		/// The skill upgrade, unlock and release pairs run from 2820 to 2825 with even requests,
		/// and the castle magic info pair follows at 2826/2827.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_magic_skill_upgrade_request", Value = 2820)]
		c2s_magic_skill_upgrade_request = 2820,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_magic_skill_upgrade_response", Value = 2821)]
		s2c_magic_skill_upgrade_response = 2821,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_magic_skill_unlock_request", Value = 2822)]
		c2s_magic_skill_unlock_request = 2822,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_magic_skill_unlock_response", Value = 2823)]
		s2c_magic_skill_unlock_response = 2823,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_skill_release_request", Value = 2824)]
		c2s_skill_release_request = 2824,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_skill_release_response", Value = 2825)]
		s2c_skill_release_response = 2825,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_castle_magic_info_request", Value = 2826)]
		c2s_castle_magic_info_request = 2826,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_castle_magic_info_response", Value = 2827)]
		s2c_castle_magic_info_response = 2827,
		/// <summary>
		/// The magic record pair jumps to 2869/2870, leaving ids 2828 to 2868 unused by this enum.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_Magic_Record_Request", Value = 2869)]
		c2s_Get_Magic_Record_Request = 2869,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Get_Magic_Record_Response", Value = 2870)]
		s2c_Get_Magic_Record_Response = 2870,

		// technology
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_develop_technology_request", Value = 2902)]
		c2s_develop_technology_request = 2902,
		/// <summary>
		/// Technology ids start at 2902 rather than 2901, so here the request is even and the
		/// response odd: 2902 + 1 = 2903, then 2904 + 1 = 2905.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_develop_technology_response", Value = 2903)]
		s2c_develop_technology_response = 2903,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_all_technologyinfo_request", Value = 2904)]
		c2s_all_technologyinfo_request = 2904,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_all_technologyinfo_response", Value = 2905)]
		s2c_all_technologyinfo_response = 2905,

		// mail
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_new_mail_count_request", Value = 3001)]
		c2s_get_new_mail_count_request = 3001,
		/// <summary>
		/// Mail ids start at 3001, and odd requests with even responses continue without a gap up
		/// to 3022.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_new_mail_count_response", Value = 3002)]
		s2c_get_new_mail_count_response = 3002,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_type_mail_request", Value = 3003)]
		c2s_get_type_mail_request = 3003,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_type_mail_response", Value = 3004)]
		s2c_get_type_mail_response = 3004,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_mail_ex_request", Value = 3005)]
		c2s_get_mail_ex_request = 3005,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_mail_ex_response", Value = 3006)]
		s2c_get_mail_ex_response = 3006,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_mail_data_ex_request", Value = 3007)]
		c2s_get_mail_data_ex_request = 3007,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_mail_data_ex_response", Value = 3008)]
		s2c_get_mail_data_ex_response = 3008,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_one_mail_request", Value = 3009)]
		c2s_get_one_mail_request = 3009,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_one_mail_response", Value = 3010)]
		s2c_get_one_mail_response = 3010,
		/// <summary>
		/// The single and multiple reward pairs, 3011/3012 and 3013/3014, sit next to each other
		/// and follow the same one-apart rule.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_mail_reward_request", Value = 3011)]
		c2s_get_mail_reward_request = 3011,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_mail_reward_response", Value = 3012)]
		s2c_get_mail_reward_response = 3012,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_many_mail_reward_request", Value = 3013)]
		c2s_get_many_mail_reward_request = 3013,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_many_mail_reward_response", Value = 3014)]
		s2c_get_many_mail_reward_response = 3014,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_op_mail_request", Value = 3015)]
		c2s_op_mail_request = 3015,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_op_mail_response", Value = 3016)]
		s2c_op_mail_response = 3016,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_send_email_request", Value = 3017)]
		c2s_send_email_request = 3017,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_send_email_response", Value = 3018)]
		s2c_send_email_response = 3018,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_send_League_email_request", Value = 3019)]
		c2s_send_League_email_request = 3019,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_send_League_email_response", Value = 3020)]
		s2c_send_League_email_response = 3020,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_confirm_userName_request", Value = 3021)]
		c2s_confirm_userName_request = 3021,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_confirm_userName_response", Value = 3022)]
		s2c_confirm_userName_response = 3022,
		/// <summary>
		/// c2s_op_person_request takes 3023 and leaves 3024 free. s2c_new_mail_notify takes 3025,
		/// two past that request, and 3025 - 1 = 3024 names no member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_op_person_request", Value = 3023)]
		c2s_op_person_request = 3023,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_new_mail_notify", Value = 3025)]
		s2c_new_mail_notify = 3025,

		// chat
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_chat_request", Value = 3101)]
		c2s_chat_request = 3101,
		/// <summary>
		/// Chat uses 3101 to 3104 for two pairs. s2c_chat_ntf at 3105 follows the history response,
		/// not a request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_chat_response", Value = 3102)]
		s2c_chat_response = 3102,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_chat_history_request", Value = 3103)]
		c2s_chat_history_request = 3103,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_chat_history_response", Value = 3104)]
		s2c_chat_history_response = 3104,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_chat_ntf", Value = 3105)]
		s2c_chat_ntf = 3105,

		// items
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_useitem_request", Value = 3202)]
		c2s_useitem_request = 3202,
		/// <summary>
		/// Item ids start at 3202, leaving 3201 unused, so, like technology, requests here are even
		/// and responses odd: 3202 + 1 = 3203.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_useitem_response", Value = 3203)]
		s2c_useitem_response = 3203,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_item_composite_request", Value = 3204)]
		c2s_item_composite_request = 3204,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_item_composite_response", Value = 3205)]
		s2c_item_composite_response = 3205,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_item_decompose_request", Value = 3206)]
		c2s_item_decompose_request = 3206,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_item_decompose_response", Value = 3207)]
		s2c_item_decompose_response = 3207,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_item_request", Value = 3208)]
		c2s_get_item_request = 3208,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_item_response", Value = 3209)]
		s2c_get_item_response = 3209,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_buy_item_request", Value = 3210)]
		c2s_buy_item_request = 3210,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_buy_item_response", Value = 3211)]
		s2c_buy_item_response = 3211,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_buyitem_use_request", Value = 3212)]
		c2s_buyitem_use_request = 3212,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_buyitem_use_response", Value = 3213)]
		s2c_buyitem_use_response = 3213,

		// heroes and equipment
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_hero_request", Value = 3301)]
		c2s_get_hero_request = 3301,
		/// <summary>
		/// Hero and equipment ids run from 3301 to 3322 as eleven unbroken pairs, each with an odd
		/// request and an even response.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_hero_response", Value = 3302)]
		s2c_get_hero_response = 3302,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_hero_property_request", Value = 3303)]
		c2s_hero_property_request = 3303,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_hero_property_response", Value = 3304)]
		s2c_hero_property_response = 3304,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_hero_add_skillpoint_request", Value = 3305)]
		c2s_hero_add_skillpoint_request = 3305,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_hero_add_skillpoint_response", Value = 3306)]
		s2c_hero_add_skillpoint_response = 3306,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_set_herojob_request", Value = 3307)]
		c2s_set_herojob_request = 3307,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_set_herojob_response", Value = 3308)]
		s2c_set_herojob_response = 3308,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_hero_job_info_request", Value = 3309)]
		c2s_hero_job_info_request = 3309,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_hero_job_info_response", Value = 3310)]
		s2c_hero_job_info_response = 3310,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_hero_job_unlock_request", Value = 3311)]
		c2s_hero_job_unlock_request = 3311,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_hero_job_unlock_response", Value = 3312)]
		s2c_hero_job_unlock_response = 3312,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_hero_equip_request", Value = 3313)]
		c2s_get_hero_equip_request = 3313,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_hero_equip_response", Value = 3314)]
		s2c_get_hero_equip_response = 3314,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_put_on_equip_request", Value = 3315)]
		c2s_put_on_equip_request = 3315,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_put_on_equip_response", Value = 3316)]
		s2c_put_on_equip_response = 3316,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_take_off_equip_request", Value = 3317)]
		c2s_take_off_equip_request = 3317,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_take_off_equip_response", Value = 3318)]
		s2c_take_off_equip_response = 3318,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_Equipment_list_request", Value = 3319)]
		c2s_Get_Equipment_list_request = 3319,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Get_Equipment_list_response", Value = 3320)]
		s2c_Get_Equipment_list_response = 3320,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Operation_Equip_Request", Value = 3321)]
		c2s_Operation_Equip_Request = 3321,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Operation_Equip_response", Value = 3322)]
		s2c_Operation_Equip_response = 3322,

		// reserve troops
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_ReserveService_request", Value = 3401)]
		c2s_get_ReserveService_request = 3401,
		/// <summary>
		/// Reserve troop ids hold two pairs, 3401/3402 and 3403/3404.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_ReserveService_response", Value = 3402)]
		s2c_get_ReserveService_response = 3402,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_callup_request", Value = 3403)]
		c2s_callup_request = 3403,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_callup_response", Value = 3404)]
		s2c_callup_response = 3404,

		// tasks
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_task_request", Value = 3501)]
		c2s_task_request = 3501,
		/// <summary>
		/// Task ids pair 3501 to 3510, then end with two notifications at 3511 and 3512. The first
		/// of these sits one past the response 3510.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_task_response", Value = 3502)]
		s2c_task_response = 3502,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_task_reward_request", Value = 3503)]
		c2s_task_reward_request = 3503,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_task_reward_response", Value = 3504)]
		s2c_task_reward_response = 3504,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_daily_task_request", Value = 3505)]
		c2s_daily_task_request = 3505,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_daily_task_response", Value = 3506)]
		s2c_daily_task_response = 3506,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_dailytask_op_request", Value = 3507)]
		c2s_dailytask_op_request = 3507,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_dailytask_op_response", Value = 3508)]
		s2c_dailytask_op_response = 3508,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_dailytask_brief_request", Value = 3509)]
		c2s_dailytask_brief_request = 3509,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_dailytask_brief_response", Value = 3510)]
		s2c_dailytask_brief_response = 3510,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_task_change_ntf", Value = 3511)]
		s2c_task_change_ntf = 3511,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_send_reward_info_ntf", Value = 3512)]
		s2c_send_reward_info_ntf = 3512,

		// relics
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_city_relic_info_request", Value = 3701)]
		c2s_get_city_relic_info_request = 3701,
		/// <summary>
		/// Relic ids start at 3701 with odd requests, so 3701 + 1 = 3702 answers the city relic
		/// info request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_city_relic_info_response", Value = 3702)]
		s2c_get_city_relic_info_response = 3702,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_city_relic_worship_request", Value = 3703)]
		c2s_get_city_relic_worship_request = 3703,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_city_relic_worship_response", Value = 3704)]
		s2c_get_city_relic_worship_response = 3704,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_set_relic", Value = 3705)]
		c2s_set_relic = 3705,
		/// <summary>
		/// c2s_set_relic (3705) lacks the _request ending, and its partner
		/// s2c_change_relic_response (3706) uses a different verb. Even so, 3705 + 1 = 3706 pairs
		/// them, because the ids rather than the names tie them together.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_change_relic_response", Value = 3706)]
		s2c_change_relic_response = 3706,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_relic_legend_info_request", Value = 3707)]
		c2s_relic_legend_info_request = 3707,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_relic_legend_info_response", Value = 3708)]
		s2c_relic_legend_info_response = 3708,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_relic_worship_reward_request", Value = 3709)]
		c2s_get_relic_worship_reward_request = 3709,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_relic_worship_reward_response", Value = 3710)]
		s2c_get_relic_worship_reward_response = 3710,

		// guide
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_save_currentguide_request", Value = 4001)]
		c2s_save_currentguide_request = 4001,
		/// <summary>
		/// Guide ids start at 4001, so 4001 + 1 = 4002 answers saving the current guide step.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_save_currentguide_response", Value = 4002)]
		s2c_save_currentguide_response = 4002,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_currentguide_flag_request", Value = 4003)]
		c2s_currentguide_flag_request = 4003,
		/// <summary>
		/// c2s_currentguide_flag_request at 4003 leaves 4004 free. The trigger list pair resumes at
		/// 4005/4006, still with an odd request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_trigger_list_request", Value = 4005)]
		c2s_get_trigger_list_request = 4005,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_trigger_list_response", Value = 4006)]
		s2c_get_trigger_list_response = 4006,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_save_story_request", Value = 4007)]
		c2s_save_story_request = 4007,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_save_story_response", Value = 4008)]
		s2c_save_story_response = 4008,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_save_trigger_request", Value = 4009)]
		c2s_save_trigger_request = 4009,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_save_trigger_response", Value = 4010)]
		s2c_save_trigger_response = 4010,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_AdvanceFinish_request", Value = 4011)]
		c2s_AdvanceFinish_request = 4011,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_AdvanceFinish_response", Value = 4012)]
		s2c_AdvanceFinish_response = 4012,

		// policies
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_system_info_request", Value = 4301)]
		c2s_system_info_request = 4301,
		/// <summary>
		/// Policy ids cover four unbroken pairs, from 4301/4302 to 4307/4308.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_system_info_response", Value = 4302)]
		s2c_system_info_response = 4302,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_set_target_system_request", Value = 4303)]
		c2s_set_target_system_request = 4303,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_set_target_system_response", Value = 4304)]
		s2c_set_target_system_response = 4304,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_develop_system_request", Value = 4305)]
		c2s_develop_system_request = 4305,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_develop_system_response", Value = 4306)]
		s2c_develop_system_response = 4306,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_reform_system_request", Value = 4307)]
		c2s_reform_system_request = 4307,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_reform_system_response", Value = 4308)]
		s2c_reform_system_response = 4308,

		// seven-day goals
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_seven_days_goal_info_request", Value = 4401)]
		c2s_seven_days_goal_info_request = 4401,
		/// <summary>
		/// Seven-day goal ids cover two pairs, 4401/4402 and 4403/4404.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_seven_days_goal_info_response", Value = 4402)]
		s2c_seven_days_goal_info_response = 4402,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_seven_days_goal_get_request", Value = 4403)]
		c2s_seven_days_goal_get_request = 4403,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_seven_days_goal_get_response", Value = 4404)]
		s2c_seven_days_goal_get_response = 4404,
		/// <summary>
		/// c2s_sign_config_request opens the 47xx range at 4701. s2c_sign_config_response at 4702,
		/// the first member below, answers it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_sign_config_request", Value = 4701)]
		c2s_sign_config_request = 4701,

		// activities
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_sign_config_response", Value = 4702)]
		s2c_sign_config_response = 4702,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_first_recharge_info_request", Value = 4703)]
		c2s_first_recharge_info_request = 4703,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_first_recharge_info_response", Value = 4704)]
		s2c_first_recharge_info_response = 4704,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_first_recharge_reward_request", Value = 4705)]
		c2s_first_recharge_reward_request = 4705,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_first_recharge_reward_response", Value = 4706)]
		s2c_first_recharge_reward_response = 4706,
		/// <summary>
		/// The liveness pairs run 4707/4708 and 4709/4710, continuing the odd-request pattern of
		/// the 47xx range.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_liveness_info_request", Value = 4707)]
		c2s_liveness_info_request = 4707,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_liveness_info_response", Value = 4708)]
		s2c_liveness_info_response = 4708,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_liveness_reward_request", Value = 4709)]
		c2s_get_liveness_reward_request = 4709,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_liveness_reward_response", Value = 4710)]
		s2c_get_liveness_reward_response = 4710,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_limit_activities_info_request", Value = 4711)]
		c2s_limit_activities_info_request = 4711,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_limit_activities_info_response", Value = 4712)]
		s2c_limit_activities_info_response = 4712,
		/// <summary>
		/// s2c_new_limit_activities_info_response takes 4714, one past the unassigned 4713. The
		/// limit activities pair above it ends at 4711/4712.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_new_limit_activities_info_response", Value = 4714)]
		s2c_new_limit_activities_info_response = 4714,
		/// <summary>
		/// The WorldBoss state pair at 4715/4716 keeps requests on odd ids after the single member
		/// at 4714.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_WorldBoss_State_request", Value = 4715)]
		c2s_WorldBoss_State_request = 4715,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_WorldBoss_State_response", Value = 4716)]
		s2c_WorldBoss_State_response = 4716,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_gift_bag_isopen_request", Value = 4717)]
		c2s_gift_bag_isopen_request = 4717,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_gift_bag_isopen_response", Value = 4718)]
		s2c_gift_bag_isopen_response = 4718,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_buy_gift_request", Value = 4719)]
		c2s_buy_gift_request = 4719,
		/// <summary>
		/// s2c_buy_gift_response_notify holds 4720 = 4719 + 1, so it answers c2s_buy_gift_request
		/// while its name also marks it as a notification.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_buy_gift_response_notify", Value = 4720)]
		s2c_buy_gift_response_notify = 4720,
		/// <summary>
		/// s2c_WorldBoss_Notify at 4721 follows that response. 4722 is left unassigned before the
		/// sign pair at 4723/4724.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_WorldBoss_Notify", Value = 4721)]
		s2c_WorldBoss_Notify = 4721,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_sign_request", Value = 4723)]
		c2s_sign_request = 4723,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_sign_response", Value = 4724)]
		s2c_sign_response = 4724,

		// magic points and zones
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_map_area_info_request", Value = 5001)]
		c2s_get_map_area_info_request = 5001,
		/// <summary>
		/// Magic point and zone ids cover five unbroken pairs from 5001 to 5010, each with an odd
		/// request.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_map_area_info_response", Value = 5002)]
		s2c_get_map_area_info_response = 5002,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_magic_point_info_request", Value = 5003)]
		c2s_get_magic_point_info_request = 5003,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_magic_point_info_response", Value = 5004)]
		s2c_get_magic_point_info_response = 5004,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_magic_point_buy_request", Value = 5005)]
		c2s_get_magic_point_buy_request = 5005,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_magic_point_buy_response", Value = 5006)]
		s2c_get_magic_point_buy_response = 5006,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_Get_Magic_Goods_request", Value = 5007)]
		c2s_Get_Magic_Goods_request = 5007,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_Get_Magic_Goods_response", Value = 5008)]
		s2c_Get_Magic_Goods_response = 5008,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_change_zone_circle_request", Value = 5009)]
		c2s_get_change_zone_circle_request = 5009,
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_change_zone_circle_response", Value = 5010)]
		s2c_get_change_zone_circle_response = 5010,

		// kingdoms
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_kindom_info_list_request", Value = 6001)]
		c2s_get_kindom_info_list_request = 6001,
		/// <summary>
		/// Kingdom ids form two pairs, 6001/6002 and 6003/6004.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_kindom_info_list_response", Value = 6002)]
		s2c_get_kindom_info_list_response = 6002,
		[global::ProtoBuf.ProtoEnum(Name = @"c2s_get_one_kindom_info_request", Value = 6003)]
		c2s_get_one_kindom_info_request = 6003,
		/// <summary>
		/// This is the last member and has no trailing comma, so a member appended after it needs
		/// one added here. At 6004 it is the largest id, well inside the range of the enum's
		/// default int underlying type.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"s2c_get_one_kindom_info_response", Value = 6004)]
		s2c_get_one_kindom_info_response = 6004
	}
}
