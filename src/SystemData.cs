/// <summary>
/// system_active is 1 when active and 0 when inactive.
/// </summary>
public struct SystemData
{
    // 体制位置
    public uint system_pos;
    // 体制ID
	public uint system_id;
    // 体制等级
    public int system_level;
    // 体制状态
    public int system_state;
    // 体制是否激活 1 激活 0 未激活
    public int system_active;
}
