/// <summary>
/// Backed by uint, with values starting at 1.
/// </summary>
public enum EquipOperationType : uint
{
    // 锻造
    CreateEquip = 1,

    // 升级
    EquipUpgrade = 2,

    // 淬炼
    EquipQuenching = 3,
}
