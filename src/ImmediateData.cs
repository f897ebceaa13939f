/// <summary>
/// Gold and seconds needed to finish a queue at once.
/// </summary>
public class ImmediateData
{
    public int NeedGold;
    public int NeedTime;

    public ImmediateData(int needGold, int needTime)
    {
        NeedGold = needGold;
        NeedTime = needTime;
    }
}
