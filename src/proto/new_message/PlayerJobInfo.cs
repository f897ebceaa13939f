/*
 * Describes one hero job slot of a city as a protobuf-net message with three required fields: a
 * uint job type, a signed int state and a uint hero id.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A hero job of the city: its type, state (1 unlocked) and the hero set to it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PlayerJobInfo")]
    public class PlayerJobInfo : IExtensible
    {
        private uint _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// state is an int while type and heroID are uints, so a negative state can be sent and
        /// costs ten varint bytes.
        /// </summary>
        private int _state;
        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private uint _heroID;
        [ProtoMember(3, IsRequired = true, Name = @"heroID", DataFormat = DataFormat.TwosComplement)]
        public uint heroID
        {
            get { return _heroID; }
            set { _heroID = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
