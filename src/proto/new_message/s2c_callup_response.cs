/*
 * Holds the reply to a call-up for one city: an error value, a total time, a remaining time and
 * two repeated lists of army_num_info entries. The scalar fields are required and always written.
 * The lists are repeated fields, so an empty list puts nothing on the wire and reads back as
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of a call-up: its time, the troops being called up and the reserve left.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_callup_response")]
    public class s2c_callup_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private int _city_id;

        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public int city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private uint _total_time;

        [ProtoMember(3, IsRequired = true, Name = @"total_time", DataFormat = DataFormat.TwosComplement)]
        public uint total_time
        {
            get { return _total_time; }
            set { _total_time = value; }
        }

        private uint _left_time;

        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// Readonly and created with the object, so the list is never null. protobuf-net fills it
        /// by adding each decoded element to this same instance, so deserializing into an object
        /// that already holds entries appends to them.
        /// </summary>
        private readonly List<army_num_info> _calluping_group = new List<army_num_info>();

        [ProtoMember(5, Name = @"calluping_group", DataFormat = DataFormat.Default)]
        public List<army_num_info> calluping_group
        {
            get { return _calluping_group; }
        }

        /// <summary>
        /// Follows the same getter-only pattern, so callers change its contents rather than replace
        /// it.
        /// </summary>
        private readonly List<army_num_info> _reserveservice_list = new List<army_num_info>();

        [ProtoMember(6, Name = @"reserveservice_list", DataFormat = DataFormat.Default)]
        public List<army_num_info> reserveservice_list
        {
            get { return _reserveservice_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
