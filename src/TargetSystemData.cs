/// <summary>
/// cityId is compared against the player's own city to tell whether the system belongs to the
/// player.
/// </summary>
public struct TargetSystemData
{
    // 城市ID，用来区分是不是自己的
    public uint cityId;
    // 体制类型
    public proto.new_message.SystemType type;
    // 体制ID
    public uint systemId;
    // 变革的剩余时间
	public int reformLeftTime;
    // 体制等级
    public int systemLv;
    // 被选中的体制
    public uint selectSystem;
	
}
