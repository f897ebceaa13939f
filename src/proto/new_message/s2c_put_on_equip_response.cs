/*
 * Reply to equipping an item, carrying error_id and the equipid it concerns, both written as
 * unsigned varints.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_put_on_equip_response")]
    public class s2c_put_on_equip_response : IExtensible
    {
        private uint _error_id;

        /// <summary>
        /// IsRequired = true makes protobuf-net write the field even at zero: an error_id of 0
        /// still goes out as the two bytes 08 00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public uint error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _equipid;

        [ProtoMember(2, IsRequired = true, Name = @"equipid", DataFormat = DataFormat.TwosComplement)]
        public uint equipid
        {
            get { return _equipid; }
            set { _equipid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
