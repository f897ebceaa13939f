/// <summary>
/// Holds one buff's id, level, source, timing, owner name, map position and type.
/// </summary>
public class Buffinfo
{
	public uint buff_id;
	public int buff_level;
	public uint buff_from_id;
	public int left_time;
	public int total_time;
	public string userName;
	public uint Pos_K;
	public int Pos_X;
	public int Pos_Y;
	public float gameRunTime;
	public int buff_Type;
	
	public Buffinfo ()
	{
	}
}
