/*
 * Carries one national policy through protobuf-net as three required varint fields, with the
 * accessors only storing and returning values.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A national policy: its id, state (0 undeveloped, 1 developing, 2 developed) and whether it is
    /// active.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CountrySystem")]
    public class CountrySystem : IExtensible
    {
        private uint _sys_id;
        [ProtoMember(1, IsRequired = true, Name = @"sys_id", DataFormat = DataFormat.TwosComplement)]
        public uint sys_id
        {
            get { return _sys_id; }
            set { _sys_id = value; }
        }

        /// <summary>
        /// sys_state is a plain int, so values outside the documented 0 to 2 are not rejected here
        /// and pass through unchanged.
        /// </summary>
        private int _sys_state;
        [ProtoMember(2, IsRequired = true, Name = @"sys_state", DataFormat = DataFormat.TwosComplement)]
        public int sys_state
        {
            get { return _sys_state; }
            set { _sys_state = value; }
        }

        /// <summary>
        /// sys_active is an int rather than a bool, so any nonzero value can be represented on the
        /// wire.
        /// </summary>
        private int _sys_active;
        [ProtoMember(3, IsRequired = true, Name = @"sys_active", DataFormat = DataFormat.TwosComplement)]
        public int sys_active
        {
            get { return _sys_active; }
            set { _sys_active = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
