// Game-server stand-in: answers each request with its response message (id + 1), built from the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using proto.new_message;

namespace GameServer
{
	public class Responder
	{
		static readonly Assembly s_messages = typeof(message_id).Assembly;
		// The castle's grid position: the middle of map region 1,1, so the regions around it (0-2) are those the shipped map tables cover.
		const int CastleX = 48, CastleY = 48;
		// Length of a queue that a build, demolish, tile unlock, research, training or treatment starts.
		const int QueueSeconds = 3;
		// Shrine slots for relics, one for each unlock level of the game configuration's relicData.
		const int RelicSlots = 3;
		// The player's head: the first of the heads (lord_head_icon row 1), worn for good.
		const int Head = 1;
		// The item that changes a hero's look (face), used from the model page's pop-up.
		const uint FaceItem = 12102;

		readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
		// Answers a test gives for the next request of a message id (what a real server works out from its world, such as
		// another player's castle), sent in place of the one built; keyed by the answer's id.
		public readonly System.Collections.Concurrent.ConcurrentDictionary<int, object> Answers = new System.Collections.Concurrent.ConcurrentDictionary<int, object>();
		// Id of the last march set out.
		int m_lastMarch;
		// The alliances founded, by id: what their founding gave (the flag as last changed).
		readonly Dictionary<uint, league_base_info> m_leagues = new Dictionary<uint, league_base_info>();
		readonly string m_gameConfig;

		// Error code put in the login server's answer to a login (0: the login goes through).
		public uint LoginError;
		public string GateIp = "127.0.0.1";
		public int GatePort;
		// Port of the log upload address (http://127.0.0.1:port/log) named in the player's reserve.
		public int LogPort;
		// The wait of a timed box that starts (a test may shorten it).
		public int BoxSeconds = 60;

		public Responder(string gameConfigFile)
		{
			m_gameConfig = File.ReadAllText(gameConfigFile);
		}

		static ulong Now { get { return (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

		static Type MessageType(int id)
		{
			string name = Enum.GetName(typeof(message_id), id);
			return name == null ? null : s_messages.GetType("proto.new_message." + name);
		}

		// Same-named plain fields of the request (ids, types, names) are echoed into the response.
		static void Echo(object request, object response)
		{
			if (request == null) return;
			foreach (PropertyInfo to in response.GetType().GetProperties())
			{
				PropertyInfo from = request.GetType().GetProperty(to.Name);
				if (from == null || !to.CanWrite) continue;
				object v = from.GetValue(request);
				if (from.PropertyType == to.PropertyType && (to.PropertyType.IsPrimitive || to.PropertyType.IsEnum || to.PropertyType == typeof(string)))
					to.SetValue(response, v);
				else if (IsNumber(from.PropertyType) && IsNumber(to.PropertyType))
				{
					try { to.SetValue(response, Convert.ChangeType(v, to.PropertyType)); }
					catch (OverflowException) { }
				}
			}
		}

		static bool IsNumber(Type t)
		{
			return t.IsPrimitive && t != typeof(bool) && t != typeof(char);
		}

		// Message-typed fields left empty get an empty message, so the client never reads a missing one.
		static void Fill(object message, int depth)
		{
			if (depth > 3) return;
			foreach (PropertyInfo p in message.GetType().GetProperties())
			{
				if (!p.CanWrite || !p.PropertyType.IsClass || p.PropertyType == typeof(string)) continue;
				if (p.PropertyType.GetCustomAttribute<ProtoBuf.ProtoContractAttribute>() == null || p.GetValue(message) != null) continue;
				object inner = Activator.CreateInstance(p.PropertyType);
				Fill(inner, depth + 1);
				p.SetValue(message, inner);
			}
		}

		static string Md5(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(s))) sb.Append(b.ToString("x2"));
			return sb.ToString();
		}

		public void Handle(Connection c, int id, byte[] body)
		{
			// The set-relic request carries its slots in the worship answer's message.
			Type requestType = id == (int)message_id.c2s_set_relic ? typeof(s2c_get_city_relic_worship_response) : MessageType(id);
			object request = requestType == null ? null : ProtoBuf.Serializer.NonGeneric.Deserialize(requestType, new MemoryStream(body));
			Type responseType = MessageType(id + 1);
			Console.WriteLine("{0} <- {1} ({2}){3}", c.IsGate ? "gate" : "login", requestType == null ? id.ToString() : requestType.Name, id,
				responseType == null ? ", no response" : "");
			if (Answers.TryRemove(id + 1, out object given))
				c.Send(id + 1, given);
			else if (responseType != null)
			{
				object response = Activator.CreateInstance(responseType);
				Echo(request, response);
				Fill(response, 0);
				Action then = Answer(c, request, response);
				c.Send(id + 1, response);
				if (then != null) then();
			}
			if (request is c2s_ClientGameReady_request)
			{
				// Once the client is ready the server tells it where the player stands in the guide: the last step saved, past the story.
				s2c_attr_response_ntf guide = new s2c_attr_response_ntf { user_id = c.Player.UserId, city_id = c.Player.CityId };
				lock (c.Player) guide.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LESSON_STEP, int32value = (int)c.Player.GuideStep });
				guide.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_GUIDE, int32value = 2 });
				c.Send((int)message_id.s2c_attr_response_ntf, guide);
				// The timed boxes are only waited for: the online box and the dragon's two gifts.
				s2c_get_box_info_response boxes = new s2c_get_box_info_response();
				boxes.box_list.AddRange(Boxes(c.Player, BoxType.All));
				c.Send((int)message_id.s2c_get_box_info_response, boxes);
			}
		}

		// The kind of wounded a treatment heals, and the kind they are held under once healed.
		static readonly Dictionary<internal_operate_type, internal_operate_type> Healed = new Dictionary<internal_operate_type, internal_operate_type>
		{
			{ internal_operate_type.internal_operate_type_cure_army, internal_operate_type.internal_operate_type_create_army },
			{ internal_operate_type.internal_operate_type_cure_fire_trap, internal_operate_type.internal_operate_type_create_kit },
		};

		// An alliance's flag from a union_flag_default row: its shape, first colour, heraldry and its colour, effect (colours from
		// union_flag_colour); the one background, 201, as the client sets it.
		static league_flag_info Flag(int icon)
		{
			Func<string, ColorInfo> colour = field =>
			{
				long type = Tables.Number("union_flag_default", icon, field);
				return new ColorInfo { color_type = (int)type, color_r = (int)Tables.Number("union_flag_colour", type, "r"),
					color_g = (int)Tables.Number("union_flag_colour", type, "g"), color_b = (int)Tables.Number("union_flag_colour", type, "b") };
			};
			return new league_flag_info
			{
				flag_form = (int)Tables.Number("union_flag_default", icon, "shape"), flag_pattern = 201, flag_bf_color1 = colour("color1"),
				flag_bf_color2 = new ColorInfo(), flag_icon = (int)Tables.Number("union_flag_default", icon, "heraldry"), flag_icon_color = colour("color"),
				flag_effect = (int)Tables.Number("union_flag_default", icon, "effect"),
			};
		}

		// An alliance's reverse: the keys the client reads (NetUsefulTool), all 0.
		static string LeagueReverse(uint kingdom)
		{
			return "{\"u_capital\":0,\"max_level\":0,\"indenture\":0,\"manuscript\":0,\"castle_state\":0,\"last_exile_time\":0,"
				+ "\"fight_count\":0,\"last_comment\":0,\"last_buy\":0,\"last_fresh\":0,\"city_power\":0,\"army_power\":0,\"army_count\":0,"
				+ "\"league_local\":\"{\\\"kingdom\\\":" + kingdom + ",\\\"gridX\\\":0,\\\"gridY\\\":0}\","
				+ "\"boom_data\":\"{\\\"max_population\\\":0,\\\"cur_population\\\":0,\\\"hour_output\\\":0}\","
				+ "\"loseinfo\":{\"isLosing\":0,\"endTime\":0,\"tag\":\"\"}}";
		}

		// The player's box of each type asked for (all for BoxType.All), each counting from the first time it was asked for;
		// the online box and the dragon's gold hold one of the first item (item_bag's first row), the magic box no item.
		List<box_info> Boxes(Player p, BoxType type)
		{
			List<box_info> boxes = new List<box_info>();
			foreach (BoxType t in new[] { BoxType.OnLine, BoxType.DragonGold, BoxType.DragonMagic })
			{
				if (type != BoxType.All && type != t) continue;
				ulong opens;
				lock (p)
					if (!p.Boxes.TryGetValue((int)t, out opens)) p.Boxes[(int)t] = opens = Now + (ulong)BoxSeconds;
				uint item = t == BoxType.DragonMagic ? 0 : uint.Parse(new List<string>(Tables.Rows("item_bag").Keys)[0]);
				boxes.Add(new box_info { type = (int)t, itemid = item, itemcount = item == 0 ? 0 : 1, left_time = (int)(opens > Now ? opens - Now : 0), total_time = BoxSeconds });
			}
			return boxes;
		}

		// The room for traps that the player's buildings give (trap_maxnum of each one's city_building_func_c row).
		static long TrapRoom(Player p)
		{
			long room = 0;
			lock (p)
				foreach (uint building in p.Buildings.Values)
					room += Tables.Number("city_building_func_c", Tables.Value("city_building", building, "function_id"), "trap_maxnum");
			return room;
		}

		// One of the player's attributes: the level (1), the head, the trap room, the alliance; the others 0.
		attr_info Attr(Player p, int field)
		{
			attr_info a = new attr_info { fieldType = field, stringvalue = "" };
			switch (field)
			{
				case ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL: a.int32value = 1; break;
				case ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_ICON: a.stringvalue = "{\"icon_id\":" + Head + ",\"end_time\":0}"; break;
				case ATTR_MSG_TYPE.ATTR_TYPE_TRAP_CURR_MAX_SIZE: a.int64value = TrapRoom(p); break;
				case ATTR_MSG_TYPE.p_a_t_player_legaue_id: a.int32value = (int)p.League; break;
				case ATTR_MSG_TYPE.p_a_t_player_legaue_rank: a.int32value = p.LeagueRank; break;
				case ATTR_MSG_TYPE.p_a_t_player_legaue_tag: lock (m_leagues) a.stringvalue = m_leagues.TryGetValue(p.League, out league_base_info l) ? l.league_tag : ""; break;
			}
			return a;
		}

		// Tells the player's client the attributes given, as they now stand (after a change the server made).
		void Tell(Connection c, params int[] fields)
		{
			s2c_attr_response_ntf ntf = new s2c_attr_response_ntf { user_id = c.Player.UserId, city_id = c.Player.CityId };
			foreach (int field in fields) ntf.attr.Add(Attr(c.Player, field));
			c.Send((int)message_id.s2c_attr_response_ntf, ntf);
		}

		// The look item used (or bought and used) on a hero, its param {"hero_id":…,"face_id":…}: after the answer the player is
		// told that hero's new face (ATTR_HERO_FACE), the face asked for.
		Action HeroFace(Connection c, uint item, string param)
		{
			if (item != FaceItem || param == null || !param.Contains("face_id")) return null;
			LitJson.JsonData p = LitJson.JsonMapper.ToObject(param);
			s2c_attr_response_ntf ntf = new s2c_attr_response_ntf { user_id = c.Player.UserId, city_id = c.Player.CityId, hero_id = p.ContainsKey("hero_id") ? (uint)(int)p["hero_id"] : 0 };
			ntf.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_HERO_FACE, int32value = (int)p["face_id"], stringvalue = "" });
			return () => c.Send((int)message_id.s2c_attr_response_ntf, ntf);
		}

		// A player's role as the player info answer gives it: the name, level 1, the head, the alliance; the player's own settings
		// (reserve: the log upload address) only to that player.
		role_info Role(Player p, bool own)
		{
			role_info role = new role_info
			{
				role_id = p.UserId, role_name = p.Name, kingdom = p.Kingdom, kingdom_name = p.KingdomName, level = 1, headIcon = Head,
				reserve = own ? LitJson.JsonMapper.ToJson(new Dictionary<string, string> { { "log_url", "http://127.0.0.1:" + LogPort + "/log" } }) : "",
			};
			lock (m_leagues)
				if (m_leagues.TryGetValue(p.League, out league_base_info league))
				{
					role.league_id = p.League;
					role.league_tag = league.league_tag;
					role.league_rank = p.LeagueRank;
					role.isleader = league.leader_userid == p.UserId ? 1 : 0;
				}
			return role;
		}

		// A queue of QueueSeconds: when it ends (ended run first) the client is told with the timeout notify, as for a finished building,
		// tile, research or training.
		static void Queue(Connection c, int type, uint configId, int pos, uint cityId, Action ended = null)
		{
			s2c_internal_operate_timeout_notify done = new s2c_internal_operate_timeout_notify
			{
				building_operate_type = type, building_config_id = configId, pos_index = pos, city_id = cityId,
			};
			System.Threading.Tasks.Task.Delay(QueueSeconds * 1000).ContinueWith(t =>
			{
				if (ended != null) ended();
				c.Send((int)message_id.s2c_internal_operate_timeout_notify, done);
			});
		}

		Player Login(string name)
		{
			lock (m_players)
			{
				if (!m_players.TryGetValue(name, out Player p))
				{
					// Under 4,000,000, so that the chat's request numbers (user id * 1000 and up) fit in 32 bits.
					ulong userId = BitConverter.ToUInt64(MD5.HashData(Encoding.UTF8.GetBytes(name)), 0) % 3999999UL + 1;
					p = new Player { UserId = userId, Name = name, Kingdom = 1, CityId = (uint)userId, RegTime = Now };
					p.KingdomName = "Kingdom " + p.Kingdom;
					m_players[name] = p;
				}
				p.SessionKey = Md5(name + Guid.NewGuid());
				return p;
			}
		}

		// The player's card of that id, changed as a card request does; a card the player lacks is made at level 1, locked.
		static magic_card_info Card(Player p, uint id, Action<magic_card_info> change)
		{
			lock (p)
			{
				if (!p.Cards.TryGetValue(id, out magic_card_info card)) p.Cards[id] = card = new magic_card_info { card_id = id, card_level = 1 };
				change(card);
				return new magic_card_info { card_id = card.card_id, card_level = card.card_level, card_state = card.card_state };
			}
		}

		// The logged-in player of that user id; null when none.
		public Player PlayerOf(ulong userId)
		{
			lock (m_players)
				foreach (Player p in m_players.Values)
					if (p.UserId == userId) return p;
			return null;
		}

		Player BySession(ulong userId, string sessionKey)
		{
			lock (m_players)
				foreach (Player p in m_players.Values)
					if (p.UserId == userId && p.SessionKey == sessionKey) return p;
			return null;
		}

		// Fills the response; what it returns is sent after it (the notices that follow an answer).
		Action Answer(Connection c, object request, object response)
		{
			switch (response)
			{
				case s2c_version_response r:
					r.challenge = Guid.NewGuid().ToString("N");
					break;
				case s2c_login_responseEx r:
				{
					c2s_login_requestEx q = (c2s_login_requestEx)request;
					r.error_code = LoginError;
					if (LoginError != 0) break;
					Player p = Login(q.name);
					r.user_id = p.UserId;
					r.kingdom = p.Kingdom;
					r.session_key = p.SessionKey;
					r.sever_ip = GateIp;
					r.sever_port = (uint)GatePort;
					r.reg_time = p.RegTime;
					r.reserve = LitJson.JsonMapper.ToJson(new Dictionary<string, string> { { "kingdom_name", p.KingdomName } });
					break;
				}
				case s2c_login_game_response r:
				{
					c2s_login_game_request q = (c2s_login_game_request)request;
					c.Player = BySession(q.user_id, q.session_key);
					r.error_code = c.Player == null ? (uint)error_id.error_id_login_passworderror : 0;
					break;
				}
				case s2c_heartbeat_response r:
					r.server_time = Now;
					break;
				case s2c_get_config_response r:
					// "{}" asks for the game configuration (a data file); role_cfg and push_cfg are empty for a new player.
					r.config = r.type == "{}" ? m_gameConfig : "";
					break;
				case s2c_playerinfo_response r:
				{
					// User id 0 asks for the player's own role; another id for that player's (error_id_no_player when the server has none).
					ulong asked = ((c2s_playerinfo_request)request).user_id;
					Player p = asked == 0 ? c.Player : PlayerOf(asked);
					if (p == null) r.error_id = (uint)error_id.error_id_no_player;
					else r.role_info = Role(p, p == c.Player);
					break;
				}
				case s2c_castleinfo_response r:
				{
					Player p = c.Player;
					r.city_id = p.CityId;
					castle_info castle = new castle_info
					{
						city_id = p.CityId, kingdom = p.Kingdom, city_name = p.Name, level = 1, grid_x = CastleX, grid_y = CastleY,
						trap_maxnum = TrapRoom(p), reserve = "{\"embassy\":0,\"max_tribe\":0,\"left_tribe\":0,\"max_guard\":0,\"left_guard\":0,\"league_range\":0,\"weright_add\":0,\"max_hurt\":0,\"max_aid\":0,\"cur_aid\":0}",
					};
					r.castle_info.Add(castle);
					break;
				}
				case s2c_attr_response_ntf r:
				{
					c2s_attr_request q = (c2s_attr_request)request;
					foreach (long field in q.Attr) r.attr.Add(Attr(c.Player, (int)field));
					break;
				}
				case s2c_create_levelup_building_response r:
				{
					c2s_create_levelup_building_request q = (c2s_create_levelup_building_request)request;
					int pos = (int)q.pos_index;
					bool levelup;
					lock (c.Player)
					{
						levelup = c.Player.Buildings.ContainsKey(pos);
						c.Player.Buildings[pos] = (uint)q.building_id;
					}
					r.build_info = new city_build_info
					{
						tile_id = q.pos_index, build_id = (uint)q.building_id, total_time = QueueSeconds, left_time = QueueSeconds,
						build_state = levelup ? building_state.building_state_levelup : building_state.building_state_creating,
					};
					// The building stands when its queue ends: the room for traps it gives is told.
					Queue(c, ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_BUILDING, (uint)q.building_id, pos, q.city_id, () => Tell(c, ATTR_MSG_TYPE.ATTR_TYPE_TRAP_CURR_MAX_SIZE));
					break;
				}
				case s2c_use_timegold_response r:
				{
					// A building finished at once for gold stands at the level asked for.
					c2s_use_timegold_request q = (c2s_use_timegold_request)request;
					if (q.op_type == ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_BUILDING)
					{
						lock (c.Player) c.Player.Buildings[q.param2] = (uint)q.op_id;
						Tell(c, ATTR_MSG_TYPE.ATTR_TYPE_TRAP_CURR_MAX_SIZE);
					}
					break;
				}
				case s2c_destroy_building_response r:
				{
					c2s_destroy_building_request q = (c2s_destroy_building_request)request;
					uint building;
					lock (c.Player)
					{
						c.Player.Buildings.TryGetValue(q.pos_index, out building);
						c.Player.Buildings.Remove(q.pos_index);
					}
					r.build_info = new city_build_info
					{
						tile_id = (uint)q.pos_index, build_id = building, build_state = building_state.building_state_destory,
						total_time = QueueSeconds, left_time = QueueSeconds,
					};
					Queue(c, ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_RUIN_RENEW, building, q.pos_index, q.city_id, () => Tell(c, ATTR_MSG_TYPE.ATTR_TYPE_TRAP_CURR_MAX_SIZE));
					break;
				}
				case s2c_unlock_tile_response r:
				{
					c2s_unlock_tile_request q = (c2s_unlock_tile_request)request;
					r.tile_info = new city_land_info
					{
						tile_id = (uint)q.pos_index, tile_state = tiles_state.tiles_state_unlocking, total_time = QueueSeconds, left_time = QueueSeconds,
					};
					Queue(c, ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_UNLOCK_LAND, (uint)q.pos_index, q.pos_index, q.city_id);
					break;
				}
				case s2c_develop_technology_response r:
				{
					c2s_develop_technology_request q = (c2s_develop_technology_request)request;
					int level;
					lock (c.Player)
					{
						c.Player.Researched.TryGetValue(q.tech_position, out level);
						c.Player.Researched[q.tech_position] = ++level;
					}
					// develop_state 0: in research, tech_level the level being reached.
					r.tech_info = new technology_info
					{
						tech_id = q.tech_id, tech_position = q.tech_position, develop_city_id = q.city_id, develop_state = 0, tech_level = level,
						total_time = QueueSeconds, left_time = QueueSeconds,
					};
					Queue(c, ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TECHNOLOGY, q.tech_id, (int)q.tech_position, q.city_id);
					break;
				}
				case s2c_get_army_trap_data_response r:
				{
					// The troops (or traps) the player has trained and not dismissed; the army page asks for one kind, and what it then trains is of that kind.
					// The hospital asks for the wounded.
					c2s_get_army_trap_data_request q = (c2s_get_army_trap_data_request)request;
					bool wounded = Healed.ContainsKey(q.oper_type);
					r.reserve = "{}";
					lock (c.Player)
					{
						if (!wounded && c.Player.Army.ContainsKey(q.oper_type)) c.Player.ArmyKind = q.oper_type;
						foreach (KeyValuePair<int, int> unit in c.Player.Army.TryGetValue(q.oper_type, out Dictionary<int, int> held) ? held : new Dictionary<int, int>())
							r.army_list.Add(new army_num_info { config_id = unit.Key, normal_count = wounded ? 0 : unit.Value, hurt_count = wounded ? unit.Value : 0, all_count = unit.Value });
					}
					break;
				}
				case s2c_create_fire_army_trap_response r:
				{
					// op_id 0 trains: the units are held once their queue ends; 1 dismisses held units at once.
					c2s_create_fire_army_trap_request q = (c2s_create_fire_army_trap_request)request;
					Dictionary<int, int> held;
					internal_operate_type kind;
					lock (c.Player)
					{
						kind = c.Player.ArmyKind;
						held = c.Player.Army[kind];
						if (q.op_id != 0) held[q.config_id] = Math.Max(0, (held.TryGetValue(q.config_id, out int n) ? n : 0) - q.count);
					}
					if (q.op_id != 0) break;
					r.cost_time = QueueSeconds;
					Queue(c, kind == internal_operate_type.internal_operate_type_create_army ? ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TROOP : ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TRAP,
						(uint)q.config_id, q.pos_index, q.city_id, () => { lock (c.Player) held[q.config_id] = (held.TryGetValue(q.config_id, out int n) ? n : 0) + q.count; });
					break;
				}
				case s2c_treat_army_response r:
				{
					// The wounded sent are healed in a queue of QueueSeconds (troop or trap treatment, as the request names it); they are
					// held again, unwounded, when it ends. The answer echoes the city, position and treatment.
					c2s_treat_army_request q = (c2s_treat_army_request)request;
					internal_operate_type kind = (internal_operate_type)q.operate_type;
					if (!Healed.TryGetValue(kind, out internal_operate_type healed)) break;
					Dictionary<int, int> hurt = c.Player.Army[kind], held = c.Player.Army[healed];
					lock (c.Player)
						foreach (HurtInfo h in q.hurt_list) hurt[h.army_id] = Math.Max(0, (hurt.TryGetValue(h.army_id, out int n) ? n : 0) - h.count);
					r.treat_time = QueueSeconds;
					Queue(c, q.operate_type, 0, q.pos_index, q.city_id, () =>
					{
						lock (c.Player) foreach (HurtInfo h in q.hurt_list) held[h.army_id] = (held.TryGetValue(h.army_id, out int n) ? n : 0) + h.count;
					});
					break;
				}
				case s2c_get_city_build_attribute_response r:
				{
					// The building's and the city's attributes asked for, 0 (no game data).
					c2s_get_city_build_attribute_request q = (c2s_get_city_build_attribute_request)request;
					foreach (int field in q.attr_single) r.attr_single.Add(new attr_info { fieldType = field });
					foreach (int field in q.attr_total) r.attr_total.Add(new attr_info { fieldType = field });
					break;
				}
				case s2c_get_AllCity_army_trap_data_response r:
					// The player's one city, with no troops or traps.
					r.army_list.Add(new AllCity_army_Info { city_id = (int)c.Player.CityId });
					break;
				case s2c_self_release_magic_info_response r:
					// No spell on the castle (op_type 0 would show the one of buff_id).
					r.op_type = 1;
					break;
				case c2s_march_response r:
				{
					// A march from the castle to the cell asked for, walking for QueueSeconds at one speed.
					c2s_march_request q = (c2s_march_request)request;
					r.marching_id = (uint)System.Threading.Interlocked.Increment(ref m_lastMarch);
					r.marching_left_time = QueueSeconds;
					float cells = (float)Math.Sqrt((q.target_grid_x - CastleX) * (q.target_grid_x - CastleX) + (q.target_grid_y - CastleY) * (q.target_grid_y - CastleY));
					r.Speedlist.Add(new MarchSpeedInfo { march_speed = cells / QueueSeconds, march_time = QueueSeconds });
					break;
				}
				case s2c_self_magic_tower_info_response r:
					// The tower of level 1 with the player's cards.
					r.magic_level = 1;
					lock (c.Player) r.card_list.AddRange(c.Player.Cards.Values);
					break;
				case s2c_magic_skill_upgrade_response r:
					r.card = Card(c.Player, ((c2s_magic_skill_upgrade_request)request).card_id, card => card.card_level++);
					break;
				case s2c_magic_skill_unlock_response r:
					// An unlocked card is idle (state 1).
					r.card = Card(c.Player, ((c2s_magic_skill_unlock_request)request).card_id, card => card.card_state = 1);
					break;
				case s2c_delete_ready_card_response r:
					// A card taken off the ready set is idle again.
					r.card = Card(c.Player, ((c2s_delete_ready_card_request)request).card_id, card => card.card_state = 1);
					break;
				case s2c_get_city_relic_worship_response r:
					// The shrine's slots with the relics the player set in them.
					lock (c.Player)
						for (int pos = 1; pos <= RelicSlots; pos++)
							r.pos_list.Add(new RelicPosInfo { relic_pos = pos, this_id = c.Player.RelicSlots.TryGetValue(pos, out uint relic) ? relic : 0 });
					break;
				case s2c_change_relic_response r:
				{
					s2c_get_city_relic_worship_response q = (s2c_get_city_relic_worship_response)request;
					lock (c.Player)
						foreach (RelicPosInfo slot in q.pos_list)
							c.Player.RelicSlots[slot.relic_pos] = slot.this_id;
					r.pos_list.AddRange(q.pos_list);
					break;
				}
				case s2c_skill_release_response r:
				{
					// The card's buff (its magic_exp id: card id * 1000 + the player's card level) cast from the castle, lasting QueueSeconds.
					c2s_skill_release_request q = (c2s_skill_release_request)request;
					Player p = c.Player;
					int level;
					lock (p) level = p.Cards.TryGetValue(q.skill_id, out magic_card_info card) ? card.card_level : 1;
					r.buff = new buff_info
					{
						buff_id = q.skill_id * 1000 + (uint)level, buff_from_id = q.castle_id, player_name = p.Name, kingdom = p.Kingdom,
						buff_from_x = CastleX, buff_from_y = CastleY, left_time = QueueSeconds, total_time = QueueSeconds,
					};
					break;
				}
				case c2s_Create_Mass_response r:
				{
					// A rally from the castle on the cell asked for, waiting the time asked for, with the player's own march in it,
					// staying at the castle (march_massing_stay) with the troops sent.
					c2s_Create_Mass_Request q = (c2s_Create_Mass_Request)request;
					Player p = c.Player;
					uint march = (uint)System.Threading.Interlocked.Increment(ref m_lastMarch);
					CastleInfo castle = new CastleInfo { userID = p.UserId, userName = p.Name, castle_id = p.CityId, castle_Name = p.Name, kingID = p.Kingdom, gridX = CastleX, gridY = CastleY };
					r.mass_info.mass_info = new Mass_Base_Info
					{
						mass_id = march, total_time = (int)q.waitingSecond, left_time = (int)q.waitingSecond, castle = castle, total_march = 1, cur_march = 1,
						target = new proto.new_message.PointInfo { castle_info = new CastleInfo { kingID = p.Kingdom, gridX = q.target_grid_x, gridY = q.target_grid_y } },
					};
					MarchInfo own = new MarchInfo
					{
						userID = p.UserId, userName = p.Name, march_id = march, Mtype = (int)MarchType.march_massing_stay, kingdom = (int)p.Kingdom, sourceX = CastleX, sourceY = CastleY,
						TargetX = q.target_grid_x, TargetY = q.target_grid_y, total_time = (int)q.waitingSecond, left_time = (int)q.waitingSecond, mass_id = march,
					};
					own.Speedlist.Add(new MarchSpeedInfo { march_time = (int)q.waitingSecond });
					own.Alist.AddRange(q.army_list.army_list);
					r.mass_info.march_info.Add(own);
					break;
				}
				case s2c_buy_gift_response_notify r:
					// A gold pack bought through the server is paid through the store, which never pays here: not bought.
					r.error_id = (int)error_id.error_id_no_enough_money;
					break;
				case s2c_save_currentguide_response r:
					// The guide step the player finished is kept for the next login.
					lock (c.Player) c.Player.GuideStep = ((c2s_save_currentguide_request)request).currentcompleteid;
					break;
				case s2c_first_recharge_info_response r:
					// The player has not paid: state 1, the first purchase offered (2 is paid with its reward waiting).
					r.first_pay_state = 1;
					break;
				case s2c_get_box_info_response r:
					r.box_list.AddRange(Boxes(c.Player, (BoxType)((c2s_get_box_info_request)request).type));
					break;
				case s2c_Open_Magic_Box_Response r:
				{
					// The box opened gives what it holds (the item list form the client reads: Item, Count, ItemType) and starts again;
					// the other boxes keep counting.
					box_info box = Boxes(c.Player, (BoxType)((c2s_Open_Magic_Box_Request)request).type)[0];
					r.item = box.itemid == 0 ? "[]" : "[{\"Item\":" + box.itemid + ",\"Count\":" + box.itemcount + ",\"ItemType\":\"item\"}]";
					lock (c.Player) c.Player.Boxes[box.type] = Now + (ulong)BoxSeconds;
					break;
				}
				case s2c_daily_task_response r:
				{
					// The daily tasks: one of each task_daily_base row, taking its time; a started one under way with its time left, or
					// finished (state 2) once that time is past.
					if (r.taskType != (uint)TaskType.DailyTask) break;
					foreach (KeyValuePair<string, Dictionary<string, string>> row in Tables.Rows("task_daily_base"))
					{
						uint id = uint.Parse(row.Key);
						daily_task_data task = new daily_task_data { taskid = id, totalTime = (int)Tables.Number("task_daily_base", id, "time"), reward = "" };
						lock (c.Player)
							if (c.Player.DailyTasks.TryGetValue(id, out ulong ends))
							{
								task.taskState = ends > Now ? 1u : 2u;
								task.leftTime = ends > Now ? (int)(ends - Now) : 0;
							}
						r.taskData.Add(task);
					}
					break;
				}
				case s2c_dailytask_op_response r:
				{
					// Starting a task (op 1) runs it for its time (task_daily_base); taking its reward (op 2) ends it.
					c2s_dailytask_op_request q = (c2s_dailytask_op_request)request;
					lock (c.Player)
					{
						if (q.op == (uint)DailyTaskOperationType.MakeTask)
						{
							r.leftTime = (int)Tables.Number("task_daily_base", q.taskid, "time");
							c.Player.DailyTasks[q.taskid] = Now + (ulong)r.leftTime;
						}
						else c.Player.DailyTasks.Remove(q.taskid);
					}
					break;
				}
				case s2c_seven_days_goal_info_response r:
				{
					// The days since the player's first login, counting that day; one goal a day, not yet reached.
					r.loginDays = (uint)((Now - c.Player.RegTime) / 86400 + 1);
					for (int day = 0; day < r.loginDays; day++)
					{
						seven_days_goal_info goals = new seven_days_goal_info();
						goals.finish.Add(0);
						r.goal_list.Add(goals);
					}
					break;
				}
				case s2c_useitem_response _:
				{
					c2s_useitem_request q = (c2s_useitem_request)request;
					return HeroFace(c, q.item_id, q.param);
				}
				case s2c_buyitem_use_response _:
				{
					c2s_buyitem_use_request q = (c2s_buyitem_use_request)request;
					return HeroFace(c, q.item_id, q.param);
				}
				case s2c_league_create_response r:
				{
					// The new alliance, led by the player, as asked for (its flag the union_flag_default row of the icon chosen), kept;
					// its reverse holds the keys the client reads, all 0. The player is told the alliance, its tag and the leader's rank (5).
					c2s_league_create_request q = (c2s_league_create_request)request;
					Player p = c.Player;
					league_base_info b = r.league_info.base_info;
					b.league_id = p.CityId;
					b.league_kingdom = p.Kingdom;
					b.league_name = q.league_name;
					b.league_tag = q.league_tag;
					b.league_language = q.league_language;
					b.league_emblem = Flag(q.league_icon);
					b.league_createtime = (long)Now;
					b.league_level = 1;
					b.league_mbercount = 1;
					b.leader_userid = p.UserId;
					b.leader_name = p.Name;
					b.leader_iconid = Head;
					r.league_info.reverse = LeagueReverse(p.Kingdom);
					lock (m_leagues) m_leagues[b.league_id] = b;
					lock (p)
					{
						p.League = b.league_id;
						p.LeagueRank = 5;
					}
					return () => Tell(c, ATTR_MSG_TYPE.p_a_t_player_legaue_id, ATTR_MSG_TYPE.p_a_t_player_legaue_tag, ATTR_MSG_TYPE.p_a_t_player_legaue_rank);
				}
				case s2c_get_league_info_response r:
				{
					// The alliance asked for as founded (only its id for one the stand-in does not hold); the reverse keys the client reads, all 0.
					uint id = ((c2s_get_league_info_request)request).league_id;
					lock (m_leagues)
						if (m_leagues.TryGetValue(id, out league_base_info kept)) r.league_info.base_info = kept;
					r.league_info.base_info.league_id = id;
					r.league_info.reverse = LeagueReverse(c.Player.Kingdom);
					break;
				}
				case s2c_league_upgrade_response r:
				{
					// The player's alliance a level up, kept; its highest level the same.
					lock (m_leagues)
						if (m_leagues.TryGetValue(c.Player.League, out league_base_info kept)) r.cur_level = r.max_level = ++kept.league_level;
					break;
				}
				case s2c_league_member_list_response r:
				{
					// The players in the alliance asked for, with their ranks.
					uint id = ((c2s_league_member_list_request)request).league_id;
					lock (m_players)
						foreach (Player p in m_players.Values)
							if (p.League == id && id != 0)
								r.member_list.Add(new league_member_info { user_id = p.UserId, name = p.Name, league_id = id, icon_id = Head, league_rank = p.LeagueRank, sign = "" });
					break;
				}
				case s2c_league_flag_response r:
				{
					// The flag the client sent is the alliance's flag now.
					c2s_league_flag_request q = (c2s_league_flag_request)request;
					r.league_flag = q.league_flag;
					lock (m_leagues)
						if (m_leagues.TryGetValue(q.league_id, out league_base_info kept)) kept.league_emblem = q.league_flag;
					break;
				}
				case s2c_search_player_or_league_response r:
				{
					// A search for players (type 1): those the server holds whose name holds the key.
					c2s_search_player_or_league_request q = (c2s_search_player_or_league_request)request;
					if (q.type != 1) break;
					lock (m_players)
						foreach (Player p in m_players.Values)
							if (p.Name.IndexOf(q.key, StringComparison.OrdinalIgnoreCase) >= 0)
								r.player_list.player_info.Add(new SearchPlayerInfo { player_id = p.UserId, player_name = p.Name, player_icon = Head, player_level = 1 });
					r.is_last = true;
					break;
				}
			}
			return null;
		}
	}
}
