/*
 * Answers a hero job assignment with error_id, the jobpos value and the heroid: three required
 * unsigned varints numbered 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_set_herojob_response")]
    public class s2c_set_herojob_response : IExtensible
    {
        private uint _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public uint error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _jobpos;

        /// <summary>
        /// jobpos and heroid are both unsigned, so neither can carry a negative value such as -1;
        /// the lowest value is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"jobpos", DataFormat = DataFormat.TwosComplement)]
        public uint jobpos
        {
            get { return _jobpos; }
            set { _jobpos = value; }
        }

        private uint _heroid;

        /// <summary>
        /// Sent even when it is 0, as 18 00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
