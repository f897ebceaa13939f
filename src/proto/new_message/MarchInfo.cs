/*
 * Holds one march as a protobuf-net message: the sender, the source and target cells, timing, the
 * armies and resources it carries, and several display ids. protobuf-net reads and writes the
 * public properties by their ProtoMember numbers, and the private fields only back them. Members 1
 * to 14 are required and are written even when zero. Members marked IsRequired = false are skipped
 * while they equal their DefaultValue. The five lists are repeated fields that are created once
 * and filled in place.
 */
using System;
using ProtoBuf;

namespace proto.new_message;

/// <summary>
/// Serializable affects only .NET runtime serialization; the protobuf byte layout comes from
/// ProtoContract and the member numbers below.
/// </summary>
[Serializable]
[ProtoContract(Name = "MarchInfo")]
public class MarchInfo : IExtensible
{
	private ulong _userID;

	private string _userName;

	private uint _league_id;

	private uint _march_id;

	private int _Mtype;

	private int _kingdom;

	private int _sourceX;

	private int _sourceY;

	private int _TargetX;

	private int _TargetY;

	private ulong _targert_userID;

	private uint _targert_league_id;

	private int _total_time;

	private int _left_time;

	/// <summary>
	/// Readonly and created here, so protobuf-net adds decoded items to this list instead of
	/// replacing it; merging a second message into the same instance appends to what is already
	/// there.
	/// </summary>
	private readonly global::System.Collections.Generic.List<ArmyInfo> _Alist = new global::System.Collections.Generic.List<ArmyInfo>();

	/// <summary>
	/// Rlist and Mlist share the element type CollectRes but use field numbers 16 and 18, so moving
	/// entries from one to the other changes what the peer reads.
	/// </summary>
	private readonly global::System.Collections.Generic.List<CollectRes> _Rlist = new global::System.Collections.Generic.List<CollectRes>();

	private readonly global::System.Collections.Generic.List<MarchSpeedInfo> _Speedlist = new global::System.Collections.Generic.List<MarchSpeedInfo>();

	private readonly global::System.Collections.Generic.List<CollectRes> _Mlist = new global::System.Collections.Generic.List<CollectRes>();

	/// <summary>
	/// A single nested ArmyInfo, not a list. It stays null until it is set or field 19 arrives.
	/// </summary>
	private ArmyInfo _Wlist;

	private int _army_weight;

	private float _res_get_speed;

	private int _marching_color;

	private uint _mass_id;

	private uint _hero_id;

	private uint _face_id;

	private uint _icon_id;

	private uint _launch_mass_userId;

	private uint _carry_point;

	private readonly global::System.Collections.Generic.List<MarchRelicInfo> _relic_list = new global::System.Collections.Generic.List<MarchRelicInfo>();

	private uint _captive_hero;

	/// <summary>
	/// Field numbers, not property names, identify values on the wire, so renumbering breaks
	/// exchange with the peer. TwosComplement writes a plain varint: userID 300 becomes tag byte
	/// 0x08 followed by 0xAC 0x02.
	/// </summary>
	[ProtoMember(1, IsRequired = true, Name = "userID", DataFormat = DataFormat.TwosComplement)]
	public ulong userID
	{
		get
		{
			return _userID;
		}
		set
		{
			_userID = value;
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

	[ProtoMember(3, IsRequired = true, Name = "league_id", DataFormat = DataFormat.TwosComplement)]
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

	[ProtoMember(4, IsRequired = true, Name = "march_id", DataFormat = DataFormat.TwosComplement)]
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

	/// <summary>
	/// Signed ints with TwosComplement are not zigzag-encoded, so a negative value such as -1 takes
	/// ten bytes on the wire; the same holds for every int member in this class.
	/// </summary>
	[ProtoMember(5, IsRequired = true, Name = "Mtype", DataFormat = DataFormat.TwosComplement)]
	public int Mtype
	{
		get
		{
			return _Mtype;
		}
		set
		{
			_Mtype = value;
		}
	}

	[ProtoMember(6, IsRequired = true, Name = "kingdom", DataFormat = DataFormat.TwosComplement)]
	public int kingdom
	{
		get
		{
			return _kingdom;
		}
		set
		{
			_kingdom = value;
		}
	}

	[ProtoMember(7, IsRequired = true, Name = "sourceX", DataFormat = DataFormat.TwosComplement)]
	public int sourceX
	{
		get
		{
			return _sourceX;
		}
		set
		{
			_sourceX = value;
		}
	}

	[ProtoMember(8, IsRequired = true, Name = "sourceY", DataFormat = DataFormat.TwosComplement)]
	public int sourceY
	{
		get
		{
			return _sourceY;
		}
		set
		{
			_sourceY = value;
		}
	}

	[ProtoMember(9, IsRequired = true, Name = "TargetX", DataFormat = DataFormat.TwosComplement)]
	public int TargetX
	{
		get
		{
			return _TargetX;
		}
		set
		{
			_TargetX = value;
		}
	}

	[ProtoMember(10, IsRequired = true, Name = "TargetY", DataFormat = DataFormat.TwosComplement)]
	public int TargetY
	{
		get
		{
			return _TargetY;
		}
		set
		{
			_TargetY = value;
		}
	}

	[ProtoMember(11, IsRequired = true, Name = "targert_userID", DataFormat = DataFormat.TwosComplement)]
	public ulong targert_userID
	{
		get
		{
			return _targert_userID;
		}
		set
		{
			_targert_userID = value;
		}
	}

	[ProtoMember(12, IsRequired = true, Name = "targert_league_id", DataFormat = DataFormat.TwosComplement)]
	public uint targert_league_id
	{
		get
		{
			return _targert_league_id;
		}
		set
		{
			_targert_league_id = value;
		}
	}

	[ProtoMember(13, IsRequired = true, Name = "total_time", DataFormat = DataFormat.TwosComplement)]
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

	[ProtoMember(14, IsRequired = true, Name = "left_time", DataFormat = DataFormat.TwosComplement)]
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

	/// <summary>
	/// Get-only: protobuf-net fills it through the getter, not a setter. An empty list writes no
	/// bytes for field 15.
	/// </summary>
	[ProtoMember(15, Name = "Alist", DataFormat = DataFormat.Default)]
	public global::System.Collections.Generic.List<ArmyInfo> Alist => _Alist;

	[ProtoMember(16, Name = "Rlist", DataFormat = DataFormat.Default)]
	public global::System.Collections.Generic.List<CollectRes> Rlist => _Rlist;

	[ProtoMember(17, Name = "Speedlist", DataFormat = DataFormat.Default)]
	public global::System.Collections.Generic.List<MarchSpeedInfo> Speedlist => _Speedlist;

	[ProtoMember(18, Name = "Mlist", DataFormat = DataFormat.Default)]
	public global::System.Collections.Generic.List<CollectRes> Mlist => _Mlist;

	/// <summary>
	/// Optional with DefaultValue(null): nothing is written while it is null, and a message without
	/// field 19 leaves it null, so readers must check it.
	/// </summary>
	[ProtoMember(19, IsRequired = false, Name = "Wlist", DataFormat = DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public ArmyInfo Wlist
	{
		get
		{
			return _Wlist;
		}
		set
		{
			_Wlist = value;
		}
	}

	[ProtoMember(20, IsRequired = false, Name = "army_weight", DataFormat = DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(0)]
	public int army_weight
	{
		get
		{
			return _army_weight;
		}
		set
		{
			_army_weight = value;
		}
	}

	/// <summary>
	/// FixedSize stores the float as four bytes with wire type 5. Its tag is 21 &lt;&lt; 3 | 5 =
	/// 173, which needs the two varint bytes 0xAD 0x01.
	/// </summary>
	[ProtoMember(21, IsRequired = false, Name = "res_get_speed", DataFormat = DataFormat.FixedSize)]
	[global::System.ComponentModel.DefaultValue(0f)]
	public float res_get_speed
	{
		get
		{
			return _res_get_speed;
		}
		set
		{
			_res_get_speed = value;
		}
	}

	/// <summary>
	/// Like the other optional numbers, a zero value is omitted, so a reader can't tell an explicit
	/// 0 from an absent field.
	/// </summary>
	[global::System.ComponentModel.DefaultValue(0)]
	[ProtoMember(22, IsRequired = false, Name = "marching_color", DataFormat = DataFormat.TwosComplement)]
	public int marching_color
	{
		get
		{
			return _marching_color;
		}
		set
		{
			_marching_color = value;
		}
	}

	/// <summary>
	/// With DefaultValue zero, a mass_id of 0 is not sent and reads back as 0 from an empty field.
	/// </summary>
	[ProtoMember(23, IsRequired = false, Name = "mass_id", DataFormat = DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(0L)]
	public uint mass_id
	{
		get
		{
			return _mass_id;
		}
		set
		{
			_mass_id = value;
		}
	}

	[ProtoMember(24, IsRequired = false, Name = "hero_id", DataFormat = DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(0L)]
	public uint hero_id
	{
		get
		{
			return _hero_id;
		}
		set
		{
			_hero_id = value;
		}
	}

	[ProtoMember(25, IsRequired = false, Name = "face_id", DataFormat = DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(0L)]
	public uint face_id
	{
		get
		{
			return _face_id;
		}
		set
		{
			_face_id = value;
		}
	}

	[global::System.ComponentModel.DefaultValue(0L)]
	[ProtoMember(26, IsRequired = false, Name = "icon_id", DataFormat = DataFormat.TwosComplement)]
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

	[ProtoMember(27, IsRequired = false, Name = "launch_mass_userId", DataFormat = DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(0L)]
	public uint launch_mass_userId
	{
		get
		{
			return _launch_mass_userId;
		}
		set
		{
			_launch_mass_userId = value;
		}
	}

	[ProtoMember(28, IsRequired = false, Name = "carry_point", DataFormat = DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(0L)]
	public uint carry_point
	{
		get
		{
			return _carry_point;
		}
		set
		{
			_carry_point = value;
		}
	}

	/// <summary>
	/// Repeated nested messages under field 29. Like the other lists, it is never null and only
	/// grows during deserialization.
	/// </summary>
	[ProtoMember(29, Name = "relic_list", DataFormat = DataFormat.Default)]
	public global::System.Collections.Generic.List<MarchRelicInfo> relic_list => _relic_list;

	[ProtoMember(30, IsRequired = false, Name = "captive_hero", DataFormat = DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(0L)]
	public uint captive_hero
	{
		get
		{
			return _captive_hero;
		}
		set
		{
			_captive_hero = value;
		}
	}

	/// <summary>
	/// Returning null gives protobuf-net nowhere to keep field numbers it does not recognise, so
	/// such fields are not retained on this object or written back out.
	/// </summary>
	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return null;
	}
}
