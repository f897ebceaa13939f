/*
 * Describes a league as a protobuf-net message in which only league_id is required. The other five
 * fields are optional and have DefaultValue attributes, so protobuf-net leaves each one off the
 * wire while it equals that default. s2c_get_magic_point_info_response nests this as league_info.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MagicLeague")]
  public class MagicLeague : global::ProtoBuf.IExtensible
  {
    public MagicLeague() {}
    
    private uint _league_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint league_id
    {
      get { return _league_id; }
      set { _league_id = value; }
    }
    /// <summary>
    /// Starts as the empty string rather than null, so a reader sees "" when tag 2 is absent;
    /// matching DefaultValue("") means an empty name is not written.
    /// </summary>
    private string _league_name = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string league_name
    {
      get { return _league_name; }
      set { _league_name = value; }
    }
    private string _league_tag = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="league_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string league_tag
    {
      get { return _league_tag; }
      set { _league_tag = value; }
    }
    private uint _league_level;
    /// <summary>
    /// With default(uint) as the default, a league_level of 0 is skipped on write and reads back as
    /// 0, so the receiver cannot tell 0 from an absent value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="league_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint league_level
    {
      get { return _league_level; }
      set { _league_level = value; }
    }
    private uint _league_language;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="league_language", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint league_language
    {
      get { return _league_language; }
      set { _league_language = value; }
    }
    /// <summary>
    /// flag_info starts null, is written only once set, and reads back as null when tag 6 is
    /// missing, so callers check it before use.
    /// </summary>
    private league_flag_info _flag_info = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="flag_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public league_flag_info flag_info
    {
      get { return _flag_info; }
      set { _flag_info = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
