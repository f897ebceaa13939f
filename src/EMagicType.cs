/// <summary>
/// The "type" column of magic_skill (1 to 3), by which the magic cards are counted.
/// </summary>
public enum EMagicType
{
    Num = 1,
    Property = 2,
    Big = 3,
}
