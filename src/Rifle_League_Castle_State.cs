/// <summary>
/// State of the user's alliance castle (UserLeagueInfo.LeagueCastle_State): 0 the alliance has no
/// castle, 1 it has one, 2 the castle is in exile.
/// </summary>
public enum Rifle_League_Castle_State
{
    Not_belong_castle = 0,
}
