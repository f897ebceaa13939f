/// <summary>
/// Attribute ids (attr_info.fieldType) read by the main menu: the guide flag is
/// ATTR_MSG_TYPE.ATTR_TYPE_GUIDE.
/// </summary>
public enum EFieldType
{
    Guide_flag = proto.new_message.ATTR_MSG_TYPE.ATTR_TYPE_GUIDE,
}
