/*
 * Defines protobuf-net messages that describe another player's march, league castles, rival
 * leagues, past wars and league fights. Each class only holds data: public properties keyed by
 * ProtoMember number are what the serializer reads and writes, and private fields back them.
 * LeagueFightInfo nests PlayerFightInfo, LeagueCastleFightInfo, TribeGroundInfo and ZoneGroundInfo
 * as optional sub-messages. EnemyLeagueInfo and HistoryWarInfo each nest a league_flag_info. None
 * of the classes has logic, so compatibility with the peer depends on keeping field numbers and
 * types unchanged.
 */
using System;
using ProtoBuf;

namespace proto.new_message;

/// <summary>
/// Every member is IsRequired = true, so protobuf-net writes each numeric field even at zero. For
/// example, a left_time of 0 still costs tag byte 0x30 and value byte 0x00.
/// </summary>
[Serializable]
[ProtoContract(Name = "OtherMarchInfo")]
public class OtherMarchInfo : IExtensible
{
	/// <summary>
	/// Kept as an unsigned varint; its values are not interpreted anywhere in this class.
	/// </summary>
	private uint _relation_type;

	private string _userName;

	/// <summary>
	/// Here icon_id is a uint, while PlayerFightInfo declares it as an int. Both are varints, so
	/// values from 0 to int.MaxValue encode to the same bytes in either message.
	/// </summary>
	private uint _icon_id;

	/// <summary>
	/// A plain string here, whereas EnemyLeagueInfo and HistoryWarInfo carry league_flag as a
	/// nested league_flag_info message under their own field numbers.
	/// </summary>
	private string _league_flag;

	/// <summary>
	/// march_id, left_time and total_time also exist in MarchInfo, but there they are numbered 4,
	/// 14 and 13 rather than 5, 6 and 7, so one message can't be read as the other.
	/// </summary>
	private uint _march_id;

	private int _left_time;

	private int _total_time;

	[ProtoMember(1, IsRequired = true, Name = "relation_type", DataFormat = DataFormat.TwosComplement)]
	public uint relation_type
	{
		get
		{
			return _relation_type;
		}
		set
		{
			_relation_type = value;
		}
	}

	[ProtoMember(2, IsRequired = true, Name = "userName", DataFormat = DataFormat.Default)]
	public string userName
	{
		get
		{
			return _userName;
		}
		set
		{
			_userName = value;
		}
	}

	[ProtoMember(3, IsRequired = true, Name = "icon_id", DataFormat = DataFormat.TwosComplement)]
	public uint icon_id
	{
		get
		{
			return _icon_id;
		}
		set
		{
			_icon_id = value;
		}
	}

	[ProtoMember(4, IsRequired = true, Name = "league_flag", DataFormat = DataFormat.Default)]
	public string league_flag
	{
		get
		{
			return _league_flag;
		}
		set
		{
			_league_flag = value;
		}
	}

	[ProtoMember(5, IsRequired = true, Name = "march_id", DataFormat = DataFormat.TwosComplement)]
	public uint march_id
	{
		get
		{
			return _march_id;
		}
		set
		{
			_march_id = value;
		}
	}

	[ProtoMember(6, IsRequired = true, Name = "left_time", DataFormat = DataFormat.TwosComplement)]
	public int left_time
	{
		get
		{
			return _left_time;
		}
		set
		{
			_left_time = value;
		}
	}

	[ProtoMember(7, IsRequired = true, Name = "total_time", DataFormat = DataFormat.TwosComplement)]
	public int total_time
	{
		get
		{
			return _total_time;
		}
		set
		{
			_total_time = value;
		}
	}

	/// <summary>
	/// Returning null means unknown fields from the wire are not kept on this object; the same
	/// holds for every class in this file.
	/// </summary>
	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
/// <summary>
/// All nine members are required. The league id, name and flag are string or varint fields, and
/// gridX and gridY hold signed grid coordinates.
/// </summary>
[Serializable]
[ProtoContract(Name = "LeagueCastleInfo")]
public class LeagueCastleInfo : IExtensible
{
	private uint _league_id;

	private string _leagueName;

	private string _league_flag;

	private int _league_Lv;

	private int _gridX;

	private int _gridY;

	/// <summary>
	/// Declared as an int, not a bool, so any integer passes through unchanged; callers decide what
	/// each value means.
	/// </summary>
	private int _isLose;

	private string _fighter_tag;

	/// <summary>
	/// A free-form string with no structure imposed by this class.
	/// </summary>
	private string _extend;

	[ProtoMember(1, IsRequired = true, Name = "league_id", DataFormat = DataFormat.TwosComplement)]
	public uint league_id
	{
		get
		{
			return _league_id;
		}
		set
		{
			_league_id = value;
		}
	}

	[ProtoMember(2, IsRequired = true, Name = "leagueName", DataFormat = DataFormat.Default)]
	public string leagueName
	{
		get
		{
			return _leagueName;
		}
		set
		{
			_leagueName = value;
		}
	}

	[ProtoMember(3, IsRequired = true, Name = "league_flag", DataFormat = DataFormat.Default)]
	public string league_flag
	{
		get
		{
			return _league_flag;
		}
		set
		{
			_league_flag = value;
		}
	}

	[ProtoMember(4, IsRequired = true, Name = "league_Lv", DataFormat = DataFormat.TwosComplement)]
	public int league_Lv
	{
		get
		{
			return _league_Lv;
		}
		set
		{
			_league_Lv = value;
		}
	}

	[ProtoMember(5, IsRequired = true, Name = "gridX", DataFormat = DataFormat.TwosComplement)]
	public int gridX
	{
		get
		{
			return _gridX;
		}
		set
		{
			_gridX = value;
		}
	}

	[ProtoMember(6, IsRequired = true, Name = "gridY", DataFormat = DataFormat.TwosComplement)]
	public int gridY
	{
		get
		{
			return _gridY;
		}
		set
		{
			_gridY = value;
		}
	}

	[ProtoMember(7, IsRequired = true, Name = "isLose", DataFormat = DataFormat.TwosComplement)]
	public int isLose
	{
		get
		{
			return _isLose;
		}
		set
		{
			_isLose = value;
		}
	}

	[ProtoMember(8, IsRequired = true, Name = "fighter_tag", DataFormat = DataFormat.Default)]
	public string fighter_tag
	{
		get
		{
			return _fighter_tag;
		}
		set
		{
			_fighter_tag = value;
		}
	}

	[ProtoMember(9, IsRequired = true, Name = "extend", DataFormat = DataFormat.Default)]
	public string extend
	{
		get
		{
			return _extend;
		}
		set
		{
			_extend = value;
		}
	}

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
/// <summary>
/// Twelve required members, ending with a nested league_flag_info message, so serializing always
/// writes fields 1 to 12.
/// </summary>
[Serializable]
[ProtoContract(Name = "EnemyLeagueInfo")]
public class EnemyLeagueInfo : IExtensible
{
	private uint _league_id;

	private string _league_name;

	private string _league_tag;

	private int _league_lv;

	/// <summary>
	/// Castle coordinates use the names leaguecastle_x and leaguecastle_y here, while
	/// LeagueCastleInfo uses gridX and gridY for the same role.
	/// </summary>
	private int _leaguecastle_x;

	private int _leaguecastle_y;

	private int _kingdom_id;

	private int _league_power;

	private int _league_language;

	/// <summary>
	/// protocol_state is an int and protocol_content a string; this class attaches no meaning to
	/// either value.
	/// </summary>
	private int _protocol_state;

	private string _protocol_content;

	/// <summary>
	/// Sent as a length-delimited sub-message. Its tag for field 12 is 12 &lt;&lt; 3 | 2 = 98,
	/// which is byte 0x62.
	/// </summary>
	private league_flag_info _league_flag;

	[ProtoMember(1, IsRequired = true, Name = "league_id", DataFormat = DataFormat.TwosComplement)]
	public uint league_id
	{
		get
		{
			return _league_id;
		}
		set
		{
			_league_id = value;
		}
	}

	[ProtoMember(2, IsRequired = true, Name = "league_name", DataFormat = DataFormat.Default)]
	public string league_name
	{
		get
		{
			return _league_name;
		}
		set
		{
			_league_name = value;
		}
	}

	[ProtoMember(3, IsRequired = true, Name = "league_tag", DataFormat = DataFormat.Default)]
	public string league_tag
	{
		get
		{
			return _league_tag;
		}
		set
		{
			_league_tag = value;
		}
	}

	[ProtoMember(4, IsRequired = true, Name = "league_lv", DataFormat = DataFormat.TwosComplement)]
	public int league_lv
	{
		get
		{
			return _league_lv;
		}
		set
		{
			_league_lv = value;
		}
	}

	[ProtoMember(5, IsRequired = true, Name = "leaguecastle_x", DataFormat = DataFormat.TwosComplement)]
	public int leaguecastle_x
	{
		get
		{
			return _leaguecastle_x;
		}
		set
		{
			_leaguecastle_x = value;
		}
	}

	[ProtoMember(6, IsRequired = true, Name = "leaguecastle_y", DataFormat = DataFormat.TwosComplement)]
	public int leaguecastle_y
	{
		get
		{
			return _leaguecastle_y;
		}
		set
		{
			_leaguecastle_y = value;
		}
	}

	[ProtoMember(7, IsRequired = true, Name = "kingdom_id", DataFormat = DataFormat.TwosComplement)]
	public int kingdom_id
	{
		get
		{
			return _kingdom_id;
		}
		set
		{
			_kingdom_id = value;
		}
	}

	[ProtoMember(8, IsRequired = true, Name = "league_power", DataFormat = DataFormat.TwosComplement)]
	public int league_power
	{
		get
		{
			return _league_power;
		}
		set
		{
			_league_power = value;
		}
	}

	[ProtoMember(9, IsRequired = true, Name = "league_language", DataFormat = DataFormat.TwosComplement)]
	public int league_language
	{
		get
		{
			return _league_language;
		}
		set
		{
			_league_language = value;
		}
	}

	[ProtoMember(10, IsRequired = true, Name = "protocol_state", DataFormat = DataFormat.TwosComplement)]
	public int protocol_state
	{
		get
		{
			return _protocol_state;
		}
		set
		{
			_protocol_state = value;
		}
	}

	[ProtoMember(11, IsRequired = true, Name = "protocol_content", DataFormat = DataFormat.Default)]
	public string protocol_content
	{
		get
		{
			return _protocol_content;
		}
		set
		{
			_protocol_content = value;
		}
	}

	[ProtoMember(12, IsRequired = true, Name = "league_flag", DataFormat = DataFormat.Default)]
	public league_flag_info league_flag
	{
		get
		{
			return _league_flag;
		}
		set
		{
			_league_flag = value;
		}
	}

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
/// <summary>
/// Identifies the rival league only by name and tag, without a league id, and adds result and
/// end_time for a finished war.
/// </summary>
[Serializable]
[ProtoContract(Name = "HistoryWarInfo")]
public class HistoryWarInfo : IExtensible
{
	private string _league_name;

	private string _league_tag;

	private int _league_lv;

	private int _league_power;

	private int _league_language;

	private int _result;

	/// <summary>
	/// The same nested type as in EnemyLeagueInfo, but numbered 7 here instead of 12.
	/// </summary>
	private league_flag_info _league_flag;

	/// <summary>
	/// A plain varint int, so a negative value would take ten bytes like the other TwosComplement
	/// ints.
	/// </summary>
	private int _end_time;

	[ProtoMember(1, IsRequired = true, Name = "league_name", DataFormat = DataFormat.Default)]
	public string league_name
	{
		get
		{
			return _league_name;
		}
		set
		{
			_league_name = value;
		}
	}

	[ProtoMember(2, IsRequired = true, Name = "league_tag", DataFormat = DataFormat.Default)]
	public string league_tag
	{
		get
		{
			return _league_tag;
		}
		set
		{
			_league_tag = value;
		}
	}

	[ProtoMember(3, IsRequired = true, Name = "league_lv", DataFormat = DataFormat.TwosComplement)]
	public int league_lv
	{
		get
		{
			return _league_lv;
		}
		set
		{
			_league_lv = value;
		}
	}

	[ProtoMember(4, IsRequired = true, Name = "league_power", DataFormat = DataFormat.TwosComplement)]
	public int league_power
	{
		get
		{
			return _league_power;
		}
		set
		{
			_league_power = value;
		}
	}

	[ProtoMember(5, IsRequired = true, Name = "league_language", DataFormat = DataFormat.TwosComplement)]
	public int league_language
	{
		get
		{
			return _league_language;
		}
		set
		{
			_league_language = value;
		}
	}

	[ProtoMember(6, IsRequired = true, Name = "result", DataFormat = DataFormat.TwosComplement)]
	public int result
	{
		get
		{
			return _result;
		}
		set
		{
			_result = value;
		}
	}

	[ProtoMember(7, IsRequired = true, Name = "league_flag", DataFormat = DataFormat.Default)]
	public league_flag_info league_flag
	{
		get
		{
			return _league_flag;
		}
		set
		{
			_league_flag = value;
		}
	}

	[ProtoMember(8, IsRequired = true, Name = "end_time", DataFormat = DataFormat.TwosComplement)]
	public int end_time
	{
		get
		{
			return _end_time;
		}
		set
		{
			_end_time = value;
		}
	}

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
/// <summary>
/// Describes one player in a fight. LeagueFightInfo uses it for both player_attacker and
/// player_defender.
/// </summary>
[Serializable]
[ProtoContract(Name = "PlayerFightInfo")]
public class PlayerFightInfo : IExtensible
{
	private string _player_name;

	/// <summary>
	/// Here icon_id is a signed int, unlike the uint in OtherMarchInfo and MarchInfo.
	/// </summary>
	private int _icon_id;

	private string _league_tag;

	private int _posx;

	private int _posy;

	private int _kingdom_id;

	[ProtoMember(1, IsRequired = true, Name = "player_name", DataFormat = DataFormat.Default)]
	public string player_name
	{
		get
		{
			return _player_name;
		}
		set
		{
			_player_name = value;
		}
	}

	[ProtoMember(2, IsRequired = true, Name = "icon_id", DataFormat = DataFormat.TwosComplement)]
	public int icon_id
	{
		get
		{
			return _icon_id;
		}
		set
		{
			_icon_id = value;
		}
	}

	[ProtoMember(3, IsRequired = true, Name = "league_tag", DataFormat = DataFormat.Default)]
	public string league_tag
	{
		get
		{
			return _league_tag;
		}
		set
		{
			_league_tag = value;
		}
	}

	[ProtoMember(4, IsRequired = true, Name = "posx", DataFormat = DataFormat.TwosComplement)]
	public int posx
	{
		get
		{
			return _posx;
		}
		set
		{
			_posx = value;
		}
	}

	[ProtoMember(5, IsRequired = true, Name = "posy", DataFormat = DataFormat.TwosComplement)]
	public int posy
	{
		get
		{
			return _posy;
		}
		set
		{
			_posy = value;
		}
	}

	[ProtoMember(6, IsRequired = true, Name = "kingdom_id", DataFormat = DataFormat.TwosComplement)]
	public int kingdom_id
	{
		get
		{
			return _kingdom_id;
		}
		set
		{
			_kingdom_id = value;
		}
	}

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
/// <summary>
/// Holds the same league_tag, posx, posy and kingdom_id values as PlayerFightInfo, but numbered 1
/// to 4 instead of 3 to 6, so the two messages are not wire-compatible.
/// </summary>
[Serializable]
[ProtoContract(Name = "LeagueCastleFightInfo")]
public class LeagueCastleFightInfo : IExtensible
{
	private string _league_tag;

	private int _posx;

	private int _posy;

	private int _kingdom_id;

	[ProtoMember(1, IsRequired = true, Name = "league_tag", DataFormat = DataFormat.Default)]
	public string league_tag
	{
		get
		{
			return _league_tag;
		}
		set
		{
			_league_tag = value;
		}
	}

	[ProtoMember(2, IsRequired = true, Name = "posx", DataFormat = DataFormat.TwosComplement)]
	public int posx
	{
		get
		{
			return _posx;
		}
		set
		{
			_posx = value;
		}
	}

	[ProtoMember(3, IsRequired = true, Name = "posy", DataFormat = DataFormat.TwosComplement)]
	public int posy
	{
		get
		{
			return _posy;
		}
		set
		{
			_posy = value;
		}
	}

	[ProtoMember(4, IsRequired = true, Name = "kingdom_id", DataFormat = DataFormat.TwosComplement)]
	public int kingdom_id
	{
		get
		{
			return _kingdom_id;
		}
		set
		{
			_kingdom_id = value;
		}
	}

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
/// <summary>
/// Holds a configuration id plus a position and kingdom. LeagueFightInfo uses it only as
/// tribe_defender.
/// </summary>
[Serializable]
[ProtoContract(Name = "TribeGroundInfo")]
public class TribeGroundInfo : IExtensible
{
	private int _cfg_id;

	private int _posx;

	private int _posy;

	private int _kingdom_id;

	[ProtoMember(1, IsRequired = true, Name = "cfg_id", DataFormat = DataFormat.TwosComplement)]
	public int cfg_id
	{
		get
		{
			return _cfg_id;
		}
		set
		{
			_cfg_id = value;
		}
	}

	[ProtoMember(2, IsRequired = true, Name = "posx", DataFormat = DataFormat.TwosComplement)]
	public int posx
	{
		get
		{
			return _posx;
		}
		set
		{
			_posx = value;
		}
	}

	[ProtoMember(3, IsRequired = true, Name = "posy", DataFormat = DataFormat.TwosComplement)]
	public int posy
	{
		get
		{
			return _posy;
		}
		set
		{
			_posy = value;
		}
	}

	[ProtoMember(4, IsRequired = true, Name = "kingdom_id", DataFormat = DataFormat.TwosComplement)]
	public int kingdom_id
	{
		get
		{
			return _kingdom_id;
		}
		set
		{
			_kingdom_id = value;
		}
	}

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
/// <summary>
/// Unlike TribeGroundInfo, it carries no coordinates, only cfg_id, kingdom_id and a league tag.
/// </summary>
[Serializable]
[ProtoContract(Name = "ZoneGroundInfo")]
public class ZoneGroundInfo : IExtensible
{
	private int _cfg_id;

	private int _kingdom_id;

	private string _league_tag;

	[ProtoMember(1, IsRequired = true, Name = "cfg_id", DataFormat = DataFormat.TwosComplement)]
	public int cfg_id
	{
		get
		{
			return _cfg_id;
		}
		set
		{
			_cfg_id = value;
		}
	}

	[ProtoMember(2, IsRequired = true, Name = "kingdom_id", DataFormat = DataFormat.TwosComplement)]
	public int kingdom_id
	{
		get
		{
			return _kingdom_id;
		}
		set
		{
			_kingdom_id = value;
		}
	}

	[ProtoMember(3, IsRequired = true, Name = "league_tag", DataFormat = DataFormat.Default)]
	public string league_tag
	{
		get
		{
			return _league_tag;
		}
		set
		{
			_league_tag = value;
		}
	}

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
/// <summary>
/// Describes one ongoing league fight. fight_type, left_time and init_time are required. The six
/// attacker and defender members are optional and omitted while null, and nothing here limits how
/// many are set at once, so readers must null-check each one.
/// </summary>
[Serializable]
[ProtoContract(Name = "LeagueFightInfo")]
public class LeagueFightInfo : IExtensible
{
	private int _fight_type;

	/// <summary>
	/// player_attacker and mass_attacker sit at fields 2 and 3; a message that carries only one of
	/// them leaves the other null after reading.
	/// </summary>
	private PlayerFightInfo _player_attacker;

	/// <summary>
	/// An optional nested Mass_Base_Info, written as a length-delimited sub-message under field 3.
	/// </summary>
	private Mass_Base_Info _mass_attacker;

	private PlayerFightInfo _player_defender;

	/// <summary>
	/// The defender members at fields 4 to 7 use three different message types, so which one is
	/// filled determines the shape of data a reader gets.
	/// </summary>
	private LeagueCastleFightInfo _lcastle_defender;

	private TribeGroundInfo _tribe_defender;

	private ZoneGroundInfo _zone_defender;

	private int _left_time;

	private int _init_time;

	[ProtoMember(1, IsRequired = true, Name = "fight_type", DataFormat = DataFormat.TwosComplement)]
	public int fight_type
	{
		get
		{
			return _fight_type;
		}
		set
		{
			_fight_type = value;
		}
	}

	[ProtoMember(2, IsRequired = false, Name = "player_attacker", DataFormat = DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public PlayerFightInfo player_attacker
	{
		get
		{
			return _player_attacker;
		}
		set
		{
			_player_attacker = value;
		}
	}

	[global::System.ComponentModel.DefaultValue(null)]
	[ProtoMember(3, IsRequired = false, Name = "mass_attacker", DataFormat = DataFormat.Default)]
	public Mass_Base_Info mass_attacker
	{
		get
		{
			return _mass_attacker;
		}
		set
		{
			_mass_attacker = value;
		}
	}

	[ProtoMember(4, IsRequired = false, Name = "player_defender", DataFormat = DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public PlayerFightInfo player_defender
	{
		get
		{
			return _player_defender;
		}
		set
		{
			_player_defender = value;
		}
	}

	[ProtoMember(5, IsRequired = false, Name = "lcastle_defender", DataFormat = DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public LeagueCastleFightInfo lcastle_defender
	{
		get
		{
			return _lcastle_defender;
		}
		set
		{
			_lcastle_defender = value;
		}
	}

	[ProtoMember(6, IsRequired = false, Name = "tribe_defender", DataFormat = DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public TribeGroundInfo tribe_defender
	{
		get
		{
			return _tribe_defender;
		}
		set
		{
			_tribe_defender = value;
		}
	}

	[ProtoMember(7, IsRequired = false, Name = "zone_defender", DataFormat = DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public ZoneGroundInfo zone_defender
	{
		get
		{
			return _zone_defender;
		}
		set
		{
			_zone_defender = value;
		}
	}

	/// <summary>
	/// Numbered after the optional members but required, so fields 8 and 9 are written even when
	/// zero, e.g. a left_time of 0 becomes bytes 0x40 0x00.
	/// </summary>
	[ProtoMember(8, IsRequired = true, Name = "left_time", DataFormat = DataFormat.TwosComplement)]
	public int left_time
	{
		get
		{
			return _left_time;
		}
		set
		{
			_left_time = value;
		}
	}

	[ProtoMember(9, IsRequired = true, Name = "init_time", DataFormat = DataFormat.TwosComplement)]
	public int init_time
	{
		get
		{
			return _init_time;
		}
		set
		{
			_init_time = value;
		}
	}

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
