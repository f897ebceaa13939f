/*
 * Identifies a timed job by city, operation type and progress id: three required fields written
 * under tags 1 to 3 and stored without validation.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks the alliance to help with one time queue of a city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_help_request")]
    public class c2s_league_help_request : IExtensible
    {
        private uint _city_id;
        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// The operation kind is a signed int, and this class defines no set of allowed values for
        /// it.
        /// </summary>
        private int _operate_type;
        [ProtoMember(2, IsRequired = true, Name = @"operate_type", DataFormat = DataFormat.TwosComplement)]
        public int operate_type
        {
            get { return _operate_type; }
            set { _operate_type = value; }
        }

        /// <summary>
        /// The only 64-bit member here; the city id stays 32-bit.
        /// </summary>
        private ulong _progress_id;
        [ProtoMember(3, IsRequired = true, Name = @"progress_id", DataFormat = DataFormat.TwosComplement)]
        public ulong progress_id
        {
            get { return _progress_id; }
            set { _progress_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
