/*
 * Protobuf-net message with two required unsigned ids: the marching id at tag 1 and the castle id
 * at tag 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Recalls a march.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_marching_return_request")]
    public class c2s_marching_return_request : IExtensible
    {
        private uint _marching_id;

        [ProtoMember(1, IsRequired = true, Name = @"marching_id", DataFormat = DataFormat.TwosComplement)]
        public uint marching_id
        {
            get { return _marching_id; }
            set { _marching_id = value; }
        }

        /// <summary>
        /// The marching id comes first here, at tag 1, whereas the march response puts it at tag 3.
        /// </summary>
        private uint _castle_id;

        [ProtoMember(2, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
