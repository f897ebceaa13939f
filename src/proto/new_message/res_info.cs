/*
 * Holds four required numbers that protobuf-net reads and writes at tags 1 to 4. Each is written
 * every time, so a zero value still appears on the wire. The tag number, not the property name,
 * identifies each field.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One resource of a castle: amount, hourly output, store limit and protected amount.
    /// </summary>
    [Serializable, ProtoContract(Name = @"res_info")]
    public class res_info : IExtensible
    {
        /// <summary>
        /// A long, unlike the int at tag 2, so amounts past 2,147,483,647 fit here but not in
        /// res_hour_output.
        /// </summary>
        private long _res_current_value;

        [ProtoMember(1, IsRequired = true, Name = @"res_current_value", DataFormat = DataFormat.TwosComplement)]
        public long res_current_value
        {
            get { return _res_current_value; }
            set { _res_current_value = value; }
        }

        private int _res_hour_output;

        [ProtoMember(2, IsRequired = true, Name = @"res_hour_output", DataFormat = DataFormat.TwosComplement)]
        public int res_hour_output
        {
            get { return _res_hour_output; }
            set { _res_hour_output = value; }
        }

        /// <summary>
        /// Tag 3 is a long while tag 4 is an int, so a value such as 3,000,000,000 fits in
        /// res_store_max but not in res_store_protect.
        /// </summary>
        private long _res_store_max;

        [ProtoMember(3, IsRequired = true, Name = @"res_store_max", DataFormat = DataFormat.TwosComplement)]
        public long res_store_max
        {
            get { return _res_store_max; }
            set { _res_store_max = value; }
        }

        private int _res_store_protect;

        [ProtoMember(4, IsRequired = true, Name = @"res_store_protect", DataFormat = DataFormat.TwosComplement)]
        public int res_store_protect
        {
            get { return _res_store_protect; }
            set { _res_store_protect = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
