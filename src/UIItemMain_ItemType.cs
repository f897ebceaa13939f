/// <summary>
/// Tab of the item page (second value of its Vctor2): resource items or function items.
/// </summary>
public enum UIItemMain_ItemType
{
    Resource_Item = 1,
    Func_Item = 2,
}
