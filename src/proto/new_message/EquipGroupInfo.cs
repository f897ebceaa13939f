/*
 * Sends one rolled attribute group as two required varints: the unsigned groupID at field 1 and
 * the signed rValue at field 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// An attribute group rolled on an equipment: the enchanting_group id and the rolled percentage.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EquipGroupInfo")]
    public class EquipGroupInfo : IExtensible
    {
        private uint _groupID;
        [ProtoMember(1, IsRequired = true, Name = @"groupID", DataFormat = DataFormat.TwosComplement)]
        public uint groupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        /// <summary>
        /// rValue holds the percentage exactly as given. No range is enforced, and a negative value
        /// would take ten bytes.
        /// </summary>
        private int _rValue;
        [ProtoMember(2, IsRequired = true, Name = @"rValue", DataFormat = DataFormat.TwosComplement)]
        public int rValue
        {
            get { return _rValue; }
            set { _rValue = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
