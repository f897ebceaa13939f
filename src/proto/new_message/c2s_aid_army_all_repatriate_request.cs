/*
 * Holds only a castle id, as one required protobuf-net uint under tag 1. The request carries no
 * list of troops, so the castle id alone picks out which troops are affected.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Sends all aid troops in a castle home.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_aid_army_all_repatriate_request")]
    public class c2s_aid_army_all_repatriate_request : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
