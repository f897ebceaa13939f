/// <summary>
/// Pairs a resource id with a count, both set by the constructor.
/// </summary>
public class Resinfo
{
	public Resinfo (uint _id,int _count) 
	{
		Res_id = _id;
		Res_count = _count;
	}
	public uint Res_id;
	public int Res_count;


}
