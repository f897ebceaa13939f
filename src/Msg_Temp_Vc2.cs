/// <summary>
/// City and march waiting for the detail answer of a map cell.
/// </summary>
public class Msg_Temp_Vc2
{
    public uint tempCityID;
    public ulong tempMarchID;

    public Msg_Temp_Vc2(uint cityId, ulong marchId)
    {
        tempCityID = cityId;
        tempMarchID = marchId;
    }
}
