/*
 * Protobuf-net contract for a server response made of three required integers, five repeated lists
 * of two element types and a required open_type. The lists are read-only and start empty, so
 * callers fill them with Add rather than assigning them. An empty list writes nothing to the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_system_info_response")]
    public class s2c_system_info_response : IExtensible
    {
        private uint _target_system;

        /// <summary>
        /// Unsigned, so no negative value can be sent. As a varint, 300 takes two bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"target_system", DataFormat = DataFormat.TwosComplement)]
        public uint target_system
        {
            get { return _target_system; }
            set { _target_system = value; }
        }

        private int _interior_reform;

        [ProtoMember(2, IsRequired = true, Name = @"interior_reform", DataFormat = DataFormat.TwosComplement)]
        public int interior_reform
        {
            get { return _interior_reform; }
            set { _interior_reform = value; }
        }

        private int _military_reform;

        [ProtoMember(3, IsRequired = true, Name = @"military_reform", DataFormat = DataFormat.TwosComplement)]
        public int military_reform
        {
            get { return _military_reform; }
            set { _military_reform = value; }
        }

        /// <summary>
        /// Field numbers 4 to 8 identify these lists on the wire. The property names can change
        /// freely, but changing a number breaks the exchange with the other side's schema.
        /// </summary>
        private readonly List<RuleSystem> _freedom_list = new List<RuleSystem>();

        /// <summary>
        /// Not packed: each RuleSystem is written as its own length-prefixed entry under tag 4. On
        /// reading, protobuf-net appends entries to this existing list rather than replacing it.
        /// </summary>
        [ProtoMember(4, Name = @"freedom_list", DataFormat = DataFormat.Default)]
        public List<RuleSystem> freedom_list
        {
            get { return _freedom_list; }
        }

        private readonly List<RuleSystem> _resson_list = new List<RuleSystem>();

        [ProtoMember(5, Name = @"resson_list", DataFormat = DataFormat.Default)]
        public List<RuleSystem> resson_list
        {
            get { return _resson_list; }
        }

        private readonly List<RuleSystem> _honour_list = new List<RuleSystem>();

        [ProtoMember(6, Name = @"honour_list", DataFormat = DataFormat.Default)]
        public List<RuleSystem> honour_list
        {
            get { return _honour_list; }
        }

        private readonly List<CountrySystem> _interior_list = new List<CountrySystem>();

        [ProtoMember(7, Name = @"interior_list", DataFormat = DataFormat.Default)]
        public List<CountrySystem> interior_list
        {
            get { return _interior_list; }
        }

        private readonly List<CountrySystem> _military_list = new List<CountrySystem>();

        [ProtoMember(8, Name = @"military_list", DataFormat = DataFormat.Default)]
        public List<CountrySystem> military_list
        {
            get { return _military_list; }
        }

        private int _open_type;

        /// <summary>
        /// Unlike the lists, this field is required, so it is always written, with 0 when never
        /// set.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"open_type", DataFormat = DataFormat.TwosComplement)]
        public int open_type
        {
            get { return _open_type; }
            set { _open_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
