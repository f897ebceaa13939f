/*
 * Request carrying a castle id, a numeric type and level, and three optional ints (res_id,
 * camera_x, camera_y) as protobuf fields 1 to 6.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Find_TarPoint_Request")]
    public class c2s_Find_TarPoint_Request : IExtensible
	{
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _type;

        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _level;

        [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

		/// <summary>
		/// Each optional field pairs a 0 initializer with DefaultValue(0). A value of 0 is left off
		/// the wire and an absent field reads back as 0, so the receiver cannot tell an explicit 0
		/// from an unset one.
		/// </summary>
		private int _res_id = 0;

		[ProtoMember(4, IsRequired = false, Name = @"res_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int res_id
		{
			get { return _res_id; }
			set { _res_id = value; }
		}

		/// <summary>
		/// camera_x and camera_y are plain varints, so a negative value such as -1 takes ten bytes,
		/// while 0 takes none because it is omitted.
		/// </summary>
		private int _camera_x = 0;

		[ProtoMember(5, IsRequired = false, Name = @"camera_x", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int camera_x
		{
			get { return _camera_x; }
			set { _camera_x = value; }
		}


		private int _camera_y = 0;

		[ProtoMember(6, IsRequired = false, Name = @"camera_y", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int camera_y
		{
			get { return _camera_y; }
			set { _camera_y = value; }
		}

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
