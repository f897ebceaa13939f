/*
 * Carries a required type at tag 1, a repeated MarchInfo list at tag 2 and a required castle_id at
 * tag 3. The two scalars are always written, and the list only when it is non-empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_March_Info_Response")]
    public class s2c_March_Info_Response : IExtensible
    {
        private uint _type;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Read-only and created here, so marching_info is never null, and entries are added to
        /// this one instance.
        /// </summary>
        private readonly List<MarchInfo> _marching_info = new List<MarchInfo>();

        [ProtoMember(2, Name = @"marching_info", DataFormat = DataFormat.Default)]
        public List<MarchInfo> marching_info
        {
            get { return _marching_info; }
        }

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
