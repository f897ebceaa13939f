/// <summary>
/// Holds a lingering spell's source and target grid positions and its buff id.
/// </summary>
public class MagicKeepinfo
{
	public int magic_from_x;
	public int magic_from_y;
	public int magic_targert_x;
	public int magic_targert_y;
	public uint Buff_id;
	
	public MagicKeepinfo ()
	{
	}
}
