/*
 * Protobuf-net notify with a required castle_id at tag 1 and a required MarchInfo at tag 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A march of a castle turns back.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_marching_return_notify")]
    public class s2c_marching_return_notify : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Starts null in a new object. Deserialization fills it from a length-prefixed sub-message
        /// under tag 2.
        /// </summary>
        private MarchInfo _marching_info;

        [ProtoMember(2, IsRequired = true, Name = @"marching_info", DataFormat = DataFormat.Default)]
        public MarchInfo marching_info
        {
            get { return _marching_info; }
            set { _marching_info = value; }
        }

        /// <summary>
        /// Unknown tags are dropped, since no extension object is provided.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
