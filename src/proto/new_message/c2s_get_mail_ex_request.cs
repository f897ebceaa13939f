/*
 * Gives a mail type and a page number, both required varints under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for one page of the mail titles of a type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_mail_ex_request")]
    public class c2s_get_mail_ex_request : IExtensible
    {
        private uint _type;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Signed: a page below zero can be set and then takes ten bytes, while page 3 takes one.
        /// </summary>
        private int _page;

        [ProtoMember(2, IsRequired = true, Name = @"page", DataFormat = DataFormat.TwosComplement)]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
