/// <summary>
/// Refine is 0, so a default value means Refine.
/// </summary>
public enum EquipPromoteType : uint
{
    // 精炼
    Refine = 0,

    // 附魔
    Enchantmen = 1,
}
