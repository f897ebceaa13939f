/// <summary>
/// Colour of a march line (WalkRoad.SetColors): own, alliance member, aimed at the player or the
/// player's alliance, anything else.
/// </summary>
public enum WalkRoadColorType
{
    Self,
    Ally,
    BeAttacked,
    Other,
}
