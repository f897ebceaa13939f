/*
 * Network callback signatures: one takes a message id with a parsed protobuf reply, the other
 * takes raw bytes.
 */
using ProtoBuf;

public delegate void MsgStatusHandler(proto.new_message.message_id messageId, IExtensible resp);
public delegate void NetCall(byte[] msg);
