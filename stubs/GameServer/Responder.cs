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
		// Length of a queue that a build, demolish, tile unlock or research starts; of the timed boxes' wait.
		const int QueueSeconds = 3, BoxSeconds = 60;
		// Shrine slots for relics, one for each unlock level of the game configuration's relicData.
		const int RelicSlots = 3;
		// The player's head: the first of the heads (lord_head_icon row 1), worn for good.
		const int Head = 1;

		readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
		// Answers a test gives for the next request of a message id (what a real server works out from its world, such as
		// another player's castle), sent in place of the one built; keyed by the answer's id.
		public readonly System.Collections.Concurrent.ConcurrentDictionary<int, object> Answers = new System.Collections.Concurrent.ConcurrentDictionary<int, object>();
		// Id of the last march set out.
		int m_lastMarch;
		readonly string m_gameConfig;

		// Error code put in the login server's answer to a login (0: the login goes through).
		public uint LoginError;
		public string GateIp = "127.0.0.1";
		public int GatePort;
		// Port of the log upload address (http://127.0.0.1:port/log) named in the player's reserve.
		public int LogPort;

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
				Answer(c, request, response);
				c.Send(id + 1, response);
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
				boxes.box_list.AddRange(Boxes(BoxType.All));
				c.Send((int)message_id.s2c_get_box_info_response, boxes);
			}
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

		// One box of each type asked for (all for BoxType.All), holding no item, open after BoxSeconds.
		static List<box_info> Boxes(BoxType type)
		{
			List<box_info> boxes = new List<box_info>();
			foreach (BoxType t in new[] { BoxType.OnLine, BoxType.DragonGold, BoxType.DragonMagic })
				if (type == BoxType.All || type == t) boxes.Add(new box_info { type = (int)t, left_time = BoxSeconds, total_time = BoxSeconds });
			return boxes;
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

		void Answer(Connection c, object request, object response)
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
					Player p = c.Player;
					r.role_info.role_id = p.UserId;
					r.role_info.role_name = p.Name;
					r.role_info.kingdom = p.Kingdom;
					r.role_info.kingdom_name = p.KingdomName;
					r.role_info.level = 1;
					r.role_info.headIcon = Head;
					r.role_info.reserve = LitJson.JsonMapper.ToJson(new Dictionary<string, string> { { "log_url", "http://127.0.0.1:" + LogPort + "/log" } });
					break;
				}
				case s2c_castleinfo_response r:
				{
					Player p = c.Player;
					r.city_id = p.CityId;
					castle_info castle = new castle_info
					{
						city_id = p.CityId, kingdom = p.Kingdom, city_name = p.Name, level = 1, grid_x = CastleX, grid_y = CastleY,
						reserve = "{\"embassy\":0,\"max_tribe\":0,\"left_tribe\":0,\"max_guard\":0,\"left_guard\":0,\"league_range\":0,\"weright_add\":0,\"max_hurt\":0,\"max_aid\":0,\"cur_aid\":0}",
					};
					r.castle_info.Add(castle);
					break;
				}
				case s2c_attr_response_ntf r:
				{
					c2s_attr_request q = (c2s_attr_request)request;
					foreach (long field in q.Attr)
						r.attr.Add(new attr_info
						{
							fieldType = (int)field, int32value = field == ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL ? 1 : 0,
							stringvalue = field == ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_ICON ? "{\"icon_id\":" + Head + ",\"end_time\":0}" : "",
						});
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
					Queue(c, ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_BUILDING, (uint)q.building_id, pos, q.city_id);
					break;
				}
				case s2c_use_timegold_response r:
				{
					// A building finished at once for gold stands at the level asked for.
					c2s_use_timegold_request q = (c2s_use_timegold_request)request;
					if (q.op_type == ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_BUILDING)
						lock (c.Player) c.Player.Buildings[q.param2] = (uint)q.op_id;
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
					Queue(c, ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_RUIN_RENEW, building, q.pos_index, q.city_id);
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
					c2s_get_army_trap_data_request q = (c2s_get_army_trap_data_request)request;
					r.reserve = "{}";
					lock (c.Player)
					{
						if (c.Player.Army.ContainsKey(q.oper_type)) c.Player.ArmyKind = q.oper_type;
						foreach (KeyValuePair<int, int> unit in c.Player.Army.TryGetValue(q.oper_type, out Dictionary<int, int> held) ? held : new Dictionary<int, int>())
							r.army_list.Add(new army_num_info { config_id = unit.Key, normal_count = unit.Value, all_count = unit.Value });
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
				case s2c_save_currentguide_response r:
					// The guide step the player finished is kept for the next login.
					lock (c.Player) c.Player.GuideStep = ((c2s_save_currentguide_request)request).currentcompleteid;
					break;
				case s2c_first_recharge_info_response r:
					// The player has not paid: state 1, the first purchase offered (2 is paid with its reward waiting).
					r.first_pay_state = 1;
					break;
				case s2c_get_box_info_response r:
					r.box_list.AddRange(Boxes((BoxType)((c2s_get_box_info_request)request).type));
					break;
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
				case s2c_league_create_response r:
				{
					// The new alliance, led by the player, as asked for; its reverse holds the keys the client reads, all 0.
					c2s_league_create_request q = (c2s_league_create_request)request;
					Player p = c.Player;
					league_base_info b = r.league_info.base_info;
					b.league_id = p.CityId;
					b.league_kingdom = p.Kingdom;
					b.league_name = q.league_name;
					b.league_tag = q.league_tag;
					b.league_language = q.league_language;
					b.league_level = 1;
					b.league_mbercount = 1;
					b.leader_userid = p.UserId;
					b.leader_name = p.Name;
					r.league_info.reverse = LeagueReverse(p.Kingdom);
					break;
				}
				case s2c_get_league_info_response r:
					// The alliance asked for, of which the stand-in keeps nothing but its id: the reverse keys the client reads, all 0.
					r.league_info.base_info.league_id = ((c2s_get_league_info_request)request).league_id;
					r.league_info.reverse = LeagueReverse(c.Player.Kingdom);
					break;
				case s2c_league_flag_response r:
					// The flag the client sent is the alliance's flag now.
					r.league_flag = ((c2s_league_flag_request)request).league_flag;
					break;
			}
		}
	}
}
