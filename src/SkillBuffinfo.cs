/// <summary>
/// Holds a skill buff id, its grid position and a castle id.
/// </summary>
public class SkillBuffinfo
{
	public uint buff_id;
	public int xPosition;
	public int yPosition;
	public uint Castledid;
	public SkillBuffinfo ()
	{
	}
}
