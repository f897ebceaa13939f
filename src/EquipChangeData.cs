/// <summary>
/// Records which equipment item changed and how, using an id and a numeric state code.
/// </summary>
public struct EquipChangeData
{
    // 装备ID
    public uint equipId;

    // 装备状态，0为添加，1为更新，2为删除
    public uint state;
}
