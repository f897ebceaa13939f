/*
 * Wraps a repeated list of daily_task_brief_data as the message's only field, at tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The summary of the daily task types.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_dailytask_brief_response")]
    public class s2c_dailytask_brief_response : IExtensible
    {
        /// <summary>
        /// Readonly and created empty, so callers fill it with Add rather than assigning; an empty
        /// list writes nothing for tag 1.
        /// </summary>
        private readonly List<daily_task_brief_data> _barefData = new List<daily_task_brief_data>();

        [ProtoMember(1, Name = @"barefData", DataFormat = DataFormat.Default)]
        public List<daily_task_brief_data> barefData
        {
            get { return _barefData; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
