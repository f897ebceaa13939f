/// <summary>
/// One row of the donation ranking.
/// </summary>
public class Alliance_Donate_Randking_info
{
    public string name;
    public long scores;

    public Alliance_Donate_Randking_info(string playerName, long playerScores)
    {
        name = playerName;
        scores = playerScores;
    }
}
