/*
 * Reply message for protobuf-net pairing a signed error id with a repeated field 2 of
 * PlayerJobInfo records.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The hero jobs of a player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_hero_job_info_response")]
    public class s2c_hero_job_info_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// Only field number 2 identifies this member on the wire; the Name string serves schema
        /// naming, and the list itself is never null.
        /// </summary>
        private readonly List<PlayerJobInfo> _jobInfoList = new List<PlayerJobInfo>();

        [ProtoMember(2, Name = @"jobInfoList", DataFormat = DataFormat.Default)]
        public List<PlayerJobInfo> jobInfoList
        {
            get { return _jobInfoList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
