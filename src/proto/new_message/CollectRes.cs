/*
 * Pairs a resource type with a collected count in a protobuf-net message. Both are required signed
 * ints at fields 1 and 2, so zero is still written.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"CollectRes")]
    public class CollectRes : IExtensible
    {
        private int _rtype;

        [ProtoMember(1, IsRequired = true, Name = @"rtype", DataFormat = DataFormat.TwosComplement)]
        public int rtype
        {
            get { return _rtype; }
            set { _rtype = value; }
        }

        /// <summary>
        /// rcount is not checked here; a negative value is encoded as a ten-byte varint.
        /// </summary>
        private int _rcount;

        [ProtoMember(2, IsRequired = true, Name = @"rcount", DataFormat = DataFormat.TwosComplement)]
        public int rcount
        {
            get { return _rcount; }
            set { _rcount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
