/// <summary>
/// Holds a relic material id, an end-of-use time string and a remaining time.
/// </summary>
public class RelicItemInfo
{
	public uint Matial_id;
	public string End_use_Time;//使用时需要先判断它是否已经过期
	public int left_time;
}
