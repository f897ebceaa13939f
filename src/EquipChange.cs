/// <summary>
/// Values of EquipChangeData.state: 0 an equipment was put on, 2 one was taken off.
/// </summary>
public static class EquipChange
{
    public const uint ADD = 0;
    public const uint DELETE = 2;
}
