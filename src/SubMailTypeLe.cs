/// <summary>
/// Alliance mail subtype with a single private value at zero.
/// </summary>
public enum SubMailTypeLe
{
    league_private = 0,
}
