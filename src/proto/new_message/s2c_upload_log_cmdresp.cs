using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Answer to the server's log upload command, with the upload result.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_upload_log_cmdresp")]
    public class s2c_upload_log_cmdresp : IExtensible
    {
        private string _result = "";

        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public string result
        {
            get { return _result; }
            set { _result = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
