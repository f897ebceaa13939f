/// <summary>
/// Race names the city code compares UserCastleInfo.Race with. Protoss is none of the three races of
/// RaceType / castle_race (1 to 3) and its number is nowhere given, so it takes the next one and no
/// castle the server describes has it.
/// </summary>
public static class Races
{
    public const RaceType Protoss = (RaceType)4;
}
