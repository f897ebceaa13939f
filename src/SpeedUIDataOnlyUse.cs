/// <summary>
/// Speed-up page without a bar: lists the items of one item_bag funtype (e.g. "res_7"), used with
/// the given JSON parameter.
/// </summary>
public class SpeedUIDataOnlyUse : SpeedUIData
{
    public string itemType;
    public string itemParm;

    public SpeedUIDataOnlyUse(string type, string parm) : base(SpeedUIDataType.OnlyUse)
    {
        itemType = type;
        itemParm = parm;
    }
}
