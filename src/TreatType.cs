/// <summary>
/// What the treatment page heals: wounded troops or damaged traps.
/// </summary>
public enum TreatType
{
    Army = 0,
    Trap = 1,
}
