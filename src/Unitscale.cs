/// <summary>
/// Render queues for league flags drawn at list size (LeagueFlag_Item.InitFields).
/// </summary>
public static class Unitscale
{
    public const int Small = 3300;
}
