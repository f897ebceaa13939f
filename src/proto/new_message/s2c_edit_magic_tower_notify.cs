/*
 * Notifies the client of a castle's tower cards: castle_id is required, and card_list carries the
 * magic_card_info entries, repeated at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Cards of a castle's tower that changed.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_edit_magic_tower_notify")]
    public class s2c_edit_magic_tower_notify : IExtensible
    {
        private uint _castle_id;
        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Readonly and initially empty; merging a second message into the same instance appends
        /// its cards after the first ones rather than replacing them.
        /// </summary>
        private readonly List<magic_card_info> _card_list = new List<magic_card_info>();
        [ProtoMember(2, Name = @"card_list", DataFormat = DataFormat.Default)]
        public List<magic_card_info> card_list
        {
            get { return _card_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
