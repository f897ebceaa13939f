/*
 * Carries a single repeated field, army_list, of AllCity_army_Info entries at tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The troops and traps of every city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_AllCity_army_trap_data_response")]
    public class s2c_get_AllCity_army_trap_data_response : IExtensible
    {
        /// <summary>
        /// Never null and get-only; a message with no cities decodes to an empty list, not null.
        /// </summary>
        private readonly List<AllCity_army_Info> _army_list = new List<AllCity_army_Info>();

        [ProtoMember(1, Name = @"army_list", DataFormat = DataFormat.Default)]
        public List<AllCity_army_Info> army_list
        {
            get { return _army_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
