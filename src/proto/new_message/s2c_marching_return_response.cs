/*
 * Protobuf-net reply holding a result code at tag 1, a MarchInfo at tag 2 and a castle_id at tag
 * 3, all required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of a recall, with the returning march.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_marching_return_response")]
    public class s2c_marching_return_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// A reference with no initializer. It remains null unless it is assigned or present on the
        /// wire, so test for null before use.
        /// </summary>
        private MarchInfo _marching_info;

        [ProtoMember(2, IsRequired = true, Name = @"marching_info", DataFormat = DataFormat.Default)]
        public MarchInfo marching_info
        {
            get { return _marching_info; }
            set { _marching_info = value; }
        }

        /// <summary>
        /// castle_id sits at tag 3 here but at tag 1 in s2c_marching_return_notify; each type keeps
        /// its own numbering.
        /// </summary>
        private uint _castle_id;

        [ProtoMember(3, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
