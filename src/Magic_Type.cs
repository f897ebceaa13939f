/// <summary>
/// The "type" of a magic_skill row: 1 own side, 2 against the enemy, 3 sudden nature.
/// </summary>
public enum Magic_Type
{
    Self = 1,
    Enemy = 2,
    SudNature = 3,
}
