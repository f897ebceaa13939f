/*
 * Carries one job id as required varint field 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Unlocks a hero job.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_hero_job_unlock_request")]
    public class c2s_hero_job_unlock_request : IExtensible
    {
        /// <summary>
        /// Unsigned; a job id of 0 is still sent, as key 0x08 followed by the byte 0x00.
        /// </summary>
        private uint _jobid;

        [ProtoMember(1, IsRequired = true, Name = @"jobid", DataFormat = DataFormat.TwosComplement)]
        public uint jobid
        {
            get { return _jobid; }
            set { _jobid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
