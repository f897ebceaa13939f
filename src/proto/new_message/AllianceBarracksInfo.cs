/*
 * Holds five numeric values for protobuf-net: three unsigned fields that are always written and
 * two signed ones, createTimer and buildnumber, that are optional with a default of zero. The
 * System.ComponentModel import supplies DefaultValue, which protobuf-net reads to decide when an
 * optional field can be left off the wire.
 */
using System.ComponentModel;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"AllianceBarracksInfo")]
        public class AllianceBarracksInfo : IExtensible
        {
            private uint _armsId;
            private uint _createnumber;
            private uint _donateNumber;
            private int _createTimer;
            private int _buildnumber;
            public AllianceBarracksInfo() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            /// <summary>
            /// For uint members TwosComplement is a plain varint, so values up to 127 take one byte
            /// and 128 takes two.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name=@"armsId", DataFormat = DataFormat.TwosComplement)]
            public uint armsId
            {
                get { return _armsId; }
                set { _armsId = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"createnumber", DataFormat = DataFormat.TwosComplement)]
            public uint createnumber
            {
                get { return _createnumber; }
                set { _createnumber = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"donateNumber", DataFormat = DataFormat.TwosComplement)]
            public uint donateNumber
            {
                get { return _donateNumber; }
                set { _donateNumber = value; }
            }
    
            /// <summary>
            /// With IsRequired false and a default of 0, a createTimer of 0 is not written, and a
            /// message lacking tag 4 leaves the field at its initial 0, so a receiver sees an
            /// absent value and a zero the same way.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"createTimer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int createTimer
            {
                get { return _createTimer; }
                set { _createTimer = value; }
            }
    
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"buildnumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int buildnumber
            {
                get { return _buildnumber; }
                set { _buildnumber = value; }
            }
        }
    
    }
}
