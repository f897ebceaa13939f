/// <summary>
/// Attribute ids of the player's battle values: the user's battle power is the attribute
/// ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_POWER.
/// </summary>
public enum EBattleAttrType
{
    EBTLUSERBATTLEPOINT = proto.new_message.ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_POWER,
}
