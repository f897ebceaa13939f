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

		readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
		readonly string m_gameConfig;

		// Error code put in the login server's answer to a login (0: the login goes through).
		public uint LoginError;
		public string GateIp = "127.0.0.1";
		public int GatePort;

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
			}
		}

		Player Login(string name)
		{
			lock (m_players)
			{
				if (!m_players.TryGetValue(name, out Player p))
				{
					ulong userId = BitConverter.ToUInt64(MD5.HashData(Encoding.UTF8.GetBytes(name)), 0) & 0xFFFFFFFFUL;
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
					break;
				}
				case s2c_castleinfo_response r:
				{
					Player p = c.Player;
					r.city_id = p.CityId;
					castle_info castle = new castle_info
					{
						city_id = p.CityId, kingdom = p.Kingdom, city_name = p.Name, level = 1,
						reserve = "{\"embassy\":0,\"max_tribe\":0,\"left_tribe\":0,\"max_guard\":0,\"left_guard\":0,\"league_range\":0,\"weright_add\":0,\"max_hurt\":0,\"max_aid\":0,\"cur_aid\":0}",
					};
					r.castle_info.Add(castle);
					break;
				}
				case s2c_attr_response_ntf r:
				{
					c2s_attr_request q = (c2s_attr_request)request;
					foreach (long field in q.Attr)
						r.attr.Add(new attr_info { fieldType = (int)field, int32value = field == ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL ? 1 : 0 });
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
					r.league_info.reverse = "{\"u_capital\":0,\"max_level\":0,\"indenture\":0,\"manuscript\":0,\"castle_state\":0,\"last_exile_time\":0,"
						+ "\"fight_count\":0,\"last_comment\":0,\"last_buy\":0,\"last_fresh\":0,\"city_power\":0,\"army_power\":0,\"army_count\":0,"
						+ "\"league_local\":\"{\\\"kingdom\\\":" + p.Kingdom + ",\\\"gridX\\\":0,\\\"gridY\\\":0}\","
						+ "\"boom_data\":\"{\\\"max_population\\\":0,\\\"cur_population\\\":0,\\\"hour_output\\\":0}\","
						+ "\"loseinfo\":{\"isLosing\":0,\"endTime\":0,\"tag\":\"\"}}";
					break;
				}
				case s2c_league_flag_response r:
					// The flag the client sent is the alliance's flag now.
					r.league_flag = ((c2s_league_flag_request)request).league_flag;
					break;
			}
		}
	}
}
