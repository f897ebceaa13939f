/*
 * Carries two integer values, aid_id and aid_count, as a protobuf-net message; PlayerAidArmy keeps
 * a repeated list of these.
 */
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"AidArmyInfo")]
        public class AidArmyInfo : IExtensible
        {
            private int _aid_id;
            private int _aid_count;
            public AidArmyInfo() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            /// <summary>
            /// IsRequired makes protobuf-net write the value even when it is zero; for example, an
            /// aid_id of 150 goes out as the bytes 08 96 01, which is the key followed by the
            /// varint.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name=@"aid_id", DataFormat = DataFormat.TwosComplement)]
            public int aid_id
            {
                get { return _aid_id; }
                set { _aid_id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"aid_count", DataFormat = DataFormat.TwosComplement)]
            public int aid_count
            {
                get { return _aid_count; }
                set { _aid_count = value; }
            }
        }
    
    }
}
