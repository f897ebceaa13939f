/// <summary>
/// An alliance building shown in UIDetialList (Des_Type.UnionBind): its id, type and level.
/// </summary>
public class League_Build_Info
{
    public int id;
    public int _Type;
    public int _Level;
}
