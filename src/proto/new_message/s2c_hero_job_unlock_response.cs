/*
 * Reply message for protobuf-net with a signed error id at field 1 and the unsigned jobid at field
 * 2, both required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The hero job unlocked.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_hero_job_unlock_response")]
    public class s2c_hero_job_unlock_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// Because jobid is required it is written even when zero, so the wire does not show
        /// whether it was ever set.
        /// </summary>
        private uint _jobid;

        [ProtoMember(2, IsRequired = true, Name = @"jobid", DataFormat = DataFormat.TwosComplement)]
        public uint jobid
        {
            get { return _jobid; }
            set { _jobid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
