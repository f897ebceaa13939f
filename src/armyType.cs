/// <summary>
/// Troop kind, the first digit of the "type" column of fight_arms.
/// </summary>
public enum armyType
{
    near_soldier = 1,
    far_bow = 2,
    near_Knight = 3,
    far_Siege = 4,
}
