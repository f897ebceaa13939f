/*
 * Holds a reply with an unsigned error_code, a signed stars count and a signed help_left_time. All
 * three are required and tagged 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The player's stars and the seconds until card help can be asked again.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_card_stars_time_response")]
    public class s2c_card_stars_time_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private int _stars;
        [ProtoMember(2, IsRequired = true, Name = @"stars", DataFormat = DataFormat.TwosComplement)]
        public int stars
        {
            get { return _stars; }
            set { _stars = value; }
        }

        /// <summary>
        /// Signed and encoded as a plain varint, so any negative value costs ten bytes. The int
        /// type lets this field carry values below zero that an unsigned one could not.
        /// </summary>
        private int _help_left_time;
        [ProtoMember(3, IsRequired = true, Name = @"help_left_time", DataFormat = DataFormat.TwosComplement)]
        public int help_left_time
        {
            get { return _help_left_time; }
            set { _help_left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
