/*
 * Protobuf-net contract for the message that creates a mass. It carries a castle id, a target grid
 * cell, the army composition, a hero id, a waiting time in seconds and an optional reserve string.
 * The numbers 1 to 7 in the ProtoMember attributes identify each value on the wire, not the
 * property names.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Create_Mass_Request")]
    public class c2s_Create_Mass_Request : IExtensible
	{
        private uint _castle_id;

		[ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
		public uint castle_id
		{
			get { return _castle_id; }
			set { _castle_id = value; }
		}
		private int _target_grid_x;

		/// <summary>
		/// The coordinates use a plain varint (TwosComplement), so a negative value such as -3
		/// takes ten bytes while 3 takes one.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"target_grid_x", DataFormat = DataFormat.TwosComplement)]
		public int target_grid_x
		{
			get { return _target_grid_x; }
			set { _target_grid_x = value; }
		}
		private int _target_grid_y;

		[ProtoMember(3, IsRequired = true, Name = @"target_grid_y", DataFormat = DataFormat.TwosComplement)]
		public int target_grid_y
		{
			get { return _target_grid_y; }
			set { _target_grid_y = value; }
		}
		private ManyArmy _army_list;

		[ProtoMember(4, IsRequired = true, Name = @"army_list", DataFormat = DataFormat.Default)]
		public ManyArmy army_list
		{
			get { return _army_list; }
			set { _army_list = value; }
		}
		private uint _hero_id;
		[ProtoMember(5, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
		public uint hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private uint _waitingSecond;
		[ProtoMember(6, IsRequired = true, Name = @"waitingSecond", DataFormat = DataFormat.TwosComplement)]
		public uint waitingSecond
		{
			get { return _waitingSecond; }
			set { _waitingSecond = value; }
		}
		/// <summary>
		/// Because the initializer matches DefaultValue(""), an empty reserve is not written, and a
		/// message without field 7 reads back as "".
		/// </summary>
		private string _reserve = "";
		[ProtoMember(7, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string reserve
		{
			get { return _reserve; }
			set { _reserve = value; }
		}
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
