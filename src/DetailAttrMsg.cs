/// <summary>
/// One attribute of a building ("build") or of the city ("city"): its field number and value.
/// </summary>
public class DetailAttrMsg
{
    public string type;
    public int attNum;
    public string value;
}
