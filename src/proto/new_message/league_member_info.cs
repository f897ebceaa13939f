/*
 * Describes one alliance member as eleven required protobuf-net fields: a 64-bit unsigned user id,
 * a 32-bit unsigned league id, name and sign strings, a signed 64-bit kill_num and six 32-bit
 * ints. Each field is written even at its zero or empty default, and both strings start as empty
 * rather than null.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One member of an alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"league_member_info")]
    public class league_member_info : IExtensible
    {
        private ulong _user_id;
        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private string _name = "";
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// league_id is uint here, as in league_base_info, so values copied between the two types
        /// need no conversion.
        /// </summary>
        private uint _league_id;
        [ProtoMember(3, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        private int _fighting;
        [ProtoMember(4, IsRequired = true, Name = @"fighting", DataFormat = DataFormat.TwosComplement)]
        public int fighting
        {
            get { return _fighting; }
            set { _fighting = value; }
        }

        private int _icon_id;
        [ProtoMember(5, IsRequired = true, Name = @"icon_id", DataFormat = DataFormat.TwosComplement)]
        public int icon_id
        {
            get { return _icon_id; }
            set { _icon_id = value; }
        }

        private string _sign = "";
        [ProtoMember(6, IsRequired = true, Name = @"sign", DataFormat = DataFormat.Default)]
        public string sign
        {
            get { return _sign; }
            set { _sign = value; }
        }

        /// <summary>
        /// kill_num is the only 64-bit number besides user_id; as a signed long it keeps counts
        /// above the int range that the other int fields can't hold.
        /// </summary>
        private long _kill_num;
        [ProtoMember(7, IsRequired = true, Name = @"kill_num", DataFormat = DataFormat.TwosComplement)]
        public long kill_num
        {
            get { return _kill_num; }
            set { _kill_num = value; }
        }

        /// <summary>
        /// league_rank is an int here, while league_base_info uses the same name for its list of
        /// league_rank_info entries; the two are different members of different types.
        /// </summary>
        private int _league_rank;
        [ProtoMember(8, IsRequired = true, Name = @"league_rank", DataFormat = DataFormat.TwosComplement)]
        public int league_rank
        {
            get { return _league_rank; }
            set { _league_rank = value; }
        }

        /// <summary>
        /// apply_time, leave_time and login_time are 32-bit signed ints, limited to 2,147,483,647,
        /// and each is sent even when zero.
        /// </summary>
        private int _apply_time;
        [ProtoMember(9, IsRequired = true, Name = @"apply_time", DataFormat = DataFormat.TwosComplement)]
        public int apply_time
        {
            get { return _apply_time; }
            set { _apply_time = value; }
        }

        private int _leave_time;
        [ProtoMember(10, IsRequired = true, Name = @"leave_time", DataFormat = DataFormat.TwosComplement)]
        public int leave_time
        {
            get { return _leave_time; }
            set { _leave_time = value; }
        }

        private int _login_time;
        [ProtoMember(11, IsRequired = true, Name = @"login_time", DataFormat = DataFormat.TwosComplement)]
        public int login_time
        {
            get { return _login_time; }
            set { _login_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
