using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// The alliance barracks: troops donated by members, which the player can hire. The request's
/// answer opens the barracks page, or goes to the callback given; Barracks_Update_Donate keeps the
/// new list and tells the pages through Update_Barracks.
/// </summary>
public class AllianceBarracksData
{
    private static AllianceBarracksData _instance;
    public static AllianceBarracksData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AllianceBarracksData();
            }
            return _instance;
        }
    }

    public List<AllianceBarracksInfo> BarracksList = new List<AllianceBarracksInfo>();

    public void Send_Barracks_Request(NetCall callback = null)
    {
        c2s_league_barracks_request request = new c2s_league_barracks_request();
        request.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        Utils.Send(message_id.c2s_league_barracks_request, request, callback ?? Barracks_Open);
    }

    void Barracks_Open(byte[] msg)
    {
        if (Read_Barracks(msg))
        {
            UIMgr.Instance.Open(EUIPage.UI_Alliance_Barracks, BarracksList);
        }
    }

    public void Barracks_Update_Donate(byte[] msg)
    {
        if (Read_Barracks(msg))
        {
            EventMgr.Instance.DispatchEvent<bool>(CoreEvent<bool>.Create(ECoreEventType.Update_Barracks, true));
        }
    }

    /// <summary>
    /// A hire march has left with troops of the barracks, so the counts are asked for again.
    /// </summary>
    public void Client_Update_Donate()
    {
        Send_Barracks_Request(Barracks_Update_Donate);
    }

    bool Read_Barracks(byte[] msg)
    {
        s2c_league_barracks_response response = Serialize.Gamelogic_Deserialize<s2c_league_barracks_response>(msg);
        if (!Utils.ReplyOk(response.error_code))
        {
            return false;
        }
        BarracksList = response.barracks_list;
        return true;
    }
}
