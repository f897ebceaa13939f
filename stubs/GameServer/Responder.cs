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
		// The player's head: the first of the heads (lord_head_icon row 1), worn for good.
		const int Head = 1;

		readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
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
			Type requestType = MessageType(id);
			object request = requestType == null ? null : ProtoBuf.Serializer.NonGeneric.Deserialize(requestType, new MemoryStream(body));
			Type responseType = MessageType(id + 1);
			Console.WriteLine("{0} <- {1} ({2}){3}", c.IsGate ? "gate" : "login", requestType == null ? id.ToString() : requestType.Name, id,
				responseType == null ? ", no response" : "");
			if (responseType != null)
			{
				object response = Activator.CreateInstance(responseType);
				Echo(request, response);
				Fill(response, 0);
				Answer(c, request, response);
				c.Send(id + 1, response);
			}
			if (request is c2s_ClientGameReady_request)
			{
				// Once the client is ready the server tells it where the player stands in the guide: past the story.
				s2c_attr_response_ntf guide = new s2c_attr_response_ntf { user_id = c.Player.UserId, city_id = c.Player.CityId };
				guide.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_GUIDE, int32value = 2 });
				c.Send((int)message_id.s2c_attr_response_ntf, guide);
				// The timed boxes are only waited for: the online box and the dragon's two gifts.
				s2c_get_box_info_response boxes = new s2c_get_box_info_response();
				boxes.box_list.AddRange(Boxes(BoxType.All));
				c.Send((int)message_id.s2c_get_box_info_response, boxes);
			}
		}

		// One box of each type asked for (all for BoxType.All), holding no item, open after BoxSeconds.
		static List<box_info> Boxes(BoxType type)
		{
			List<box_info> boxes = new List<box_info>();
			foreach (BoxType t in new[] { BoxType.OnLine, BoxType.DragonGold, BoxType.DragonMagic })
				if (type == BoxType.All || type == t) boxes.Add(new box_info { type = (int)t, left_time = BoxSeconds, total_time = BoxSeconds });
			return boxes;
		}

		// A queue of QueueSeconds: when it ends the client is told with the timeout notify, as for a finished building, tile or research.
		static void Queue(Connection c, int type, uint configId, int pos, uint cityId)
		{
			s2c_internal_operate_timeout_notify done = new s2c_internal_operate_timeout_notify
			{
				building_operate_type = type, building_config_id = configId, pos_index = pos, city_id = cityId,
			};
			System.Threading.Tasks.Task.Delay(QueueSeconds * 1000).ContinueWith(t => c.Send((int)message_id.s2c_internal_operate_timeout_notify, done));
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
				case s2c_get_AllCity_army_trap_data_response r:
					// The player's one city, with no troops or traps.
					r.army_list.Add(new AllCity_army_Info { city_id = (int)c.Player.CityId });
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
			}
		}
	}
}
