/*
 * Carries a list of uint buff ids and a left_time as a protobuf-net message;
 * s2c_get_magic_point_info_response nests it as buff_info.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MP_BUFF")]
  public class MP_BUFF : global::ProtoBuf.IExtensible
  {
    public MP_BUFF() {}
    /// <summary>
    /// The list is readonly and created here, so it is never null. Entries are not packed, each is
    /// written under its own tag 1 key, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _bufflist = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(1, Name="bufflist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> bufflist
    {
      get { return _bufflist; }
    }

    private uint _left_time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint left_time
    {
      get { return _left_time; }
      set { _left_time = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
