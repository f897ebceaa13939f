/*
 * Protobuf-net message with eight required long amounts at tags 1 to 8 and no result code. Each
 * amount is written on every send, zero included, as a plain varint.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_outside_resource_response")]
    public class s2c_outside_resource_response : IExtensible
    {
        /// <summary>
        /// A long without zigzag: 5000 takes two bytes, 2,000,000 takes three, and any negative
        /// amount takes ten.
        /// </summary>
        private long _out_food;

        [ProtoMember(1, IsRequired = true, Name = @"out_food", DataFormat = DataFormat.TwosComplement)]
        public long out_food
        {
            get { return _out_food; }
            set { _out_food = value; }
        }

        private long _out_wood;

        [ProtoMember(2, IsRequired = true, Name = @"out_wood", DataFormat = DataFormat.TwosComplement)]
        public long out_wood
        {
            get { return _out_wood; }
            set { _out_wood = value; }
        }

        private long _out_stone;

        [ProtoMember(3, IsRequired = true, Name = @"out_stone", DataFormat = DataFormat.TwosComplement)]
        public long out_stone
        {
            get { return _out_stone; }
            set { _out_stone = value; }
        }

        /// <summary>
        /// None of these fields has an initializer, so every amount starts at 0 until it is set or
        /// read.
        /// </summary>
        private long _out_iron;

        [ProtoMember(4, IsRequired = true, Name = @"out_iron", DataFormat = DataFormat.TwosComplement)]
        public long out_iron
        {
            get { return _out_iron; }
            set { _out_iron = value; }
        }

        private long _out_silver;

        [ProtoMember(5, IsRequired = true, Name = @"out_silver", DataFormat = DataFormat.TwosComplement)]
        public long out_silver
        {
            get { return _out_silver; }
            set { _out_silver = value; }
        }

        private long _out_indenture;

        [ProtoMember(6, IsRequired = true, Name = @"out_indenture", DataFormat = DataFormat.TwosComplement)]
        public long out_indenture
        {
            get { return _out_indenture; }
            set { _out_indenture = value; }
        }

        private long _out_manuscript;

        [ProtoMember(7, IsRequired = true, Name = @"out_manuscript", DataFormat = DataFormat.TwosComplement)]
        public long out_manuscript
        {
            get { return _out_manuscript; }
            set { _out_manuscript = value; }
        }

        /// <summary>
        /// Tags must stay at 1 to 8 to match the sender. If one is changed, that amount arrives as
        /// unknown, is dropped, and stays 0.
        /// </summary>
        private long _out_spice;

        [ProtoMember(8, IsRequired = true, Name = @"out_spice", DataFormat = DataFormat.TwosComplement)]
        public long out_spice
        {
            get { return _out_spice; }
            set { _out_spice = value; }
        }

        /// <summary>
        /// With a null extension object, an amount sent under a ninth tag is discarded rather than
        /// kept for a later write.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
