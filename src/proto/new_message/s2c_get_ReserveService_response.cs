/*
 * Bundles three independent repeated lists: reserve troop counts as army_num_info, call-up limits
 * as callup_maxvalue_info, and running call-ups as AllCity_army_Info, at tags 1 to 3. Each list is
 * readonly and starts empty, so any of them may arrive with no entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Reserve troops, the call-up limit of each city and the call-ups running.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_ReserveService_response")]
    public class s2c_get_ReserveService_response : IExtensible
    {
        private readonly List<army_num_info> _reserveservice_list = new List<army_num_info>();

        [ProtoMember(1, Name = @"reserveservice_list", DataFormat = DataFormat.Default)]
        public List<army_num_info> reserveservice_list
        {
            get { return _reserveservice_list; }
        }

        private readonly List<callup_maxvalue_info> _callupmaxvalue_group = new List<callup_maxvalue_info>();

        [ProtoMember(2, Name = @"callupmaxvalue_group", DataFormat = DataFormat.Default)]
        public List<callup_maxvalue_info> callupmaxvalue_group
        {
            get { return _callupmaxvalue_group; }
        }

        /// <summary>
        /// Shares the AllCity_army_Info type with
        /// s2c_get_AllCity_army_trap_data_response.army_list, so changes to that type affect both
        /// messages.
        /// </summary>
        private readonly List<AllCity_army_Info> _calluping_group = new List<AllCity_army_Info>();

        [ProtoMember(3, Name = @"calluping_group", DataFormat = DataFormat.Default)]
        public List<AllCity_army_Info> calluping_group
        {
            get { return _calluping_group; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
