using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// Alliance castle data kept by DataMgr: the own league castle and its building levels, the
/// friendly and enemy leagues, occupied zones, the technology ids in use and the donate settings
/// read from the server config.
/// </summary>
public class AllianceCasDataMgr
{
    /// <summary>
    /// The own league castle; Build_Dic maps a league building type to its level.
    /// </summary>
    public class LeagueCastleData
    {
        public Dictionary<uint, int> Build_Dic = new Dictionary<uint, int>();
    }

    public LeagueCastleData m_My_League_Castle;

    public List<uint> m_Friendly_League_List = new List<uint>();
    public List<uint> m_Enemy_League_List = new List<uint>();
    public List<int> List_Zone_Occupy = new List<int>();

    public bool Alliance_City_Opened;
    public bool UIAlliance_Technology_Opened;

    public int ID_Alliance_Tech;
    public int[] ID_System_Tech = new int[3];

    public long Creat_Castle_Cost;
    public int Caslte_Can_ReBuild_Time;
    public int Price_Refresh_Time;
    public float SysLeagueTechAdd;
    public int RefreshUnionSysTechGold;

    public float Donate_Gold_Ctri;
    public float Donate_Gold_Mony;
    public float Donate_Silver_Ctri;
    public float Donate_Spice_UBoom;
    public float Donate_Spice_Ctri;
    public float Donate_Indenture_Ctri;
    public float Donate_Manuscript_Ctri;

    /// <summary>
    /// Donate item (101 to 109) whose ranking was asked for last.
    /// </summary>
    public uint Donate_Show_Id;

    /// <summary>
    /// Keeps the league's castle and the level of each of its buildings.
    /// </summary>
    public void Add_Castle_Info(uint leagueId, league_castle_info info)
    {
        m_My_League_Castle = new LeagueCastleData();
        for (int i = 0; i < info.build.Count; i++)
        {
            m_My_League_Castle.Build_Dic[info.build[i].type] = (int)info.build[i].level;
        }
    }

    /// <summary>
    /// Donate items 101 to 109 (food, wood, stone, iron, silver, gold, indenture, manuscript, spice)
    /// rank under oreder_type_donate_food to oreder_type_donate_spice.
    /// </summary>
    public Oreder_Type Get_Oreder_Type_By_Id(uint id)
    {
        return (Oreder_Type)(id - 99);
    }

    public void Update_Enemy_List(string leagues)
    {
        m_Enemy_League_List = ToLeagueIds(leagues);
    }

    public void Update_Friendly_List(string leagues)
    {
        m_Friendly_League_List = ToLeagueIds(leagues);
    }

    public void Update_Zone_Buy_Times(int times)
    {
        DataMgr.Instance.LeagueData.UserLeagueInfo.ZoneBuyTimes = times;
    }

    /// <summary>
    /// The zones the league occupies, as '|'-separated ids.
    /// </summary>
    public void Update_Zone_Occupy(string zones)
    {
        List_Zone_Occupy = UnityEngine.UnityEngineExtends.GetStrSplit(zones) ?? new List<int>();
    }

    private List<uint> ToLeagueIds(string leagues)
    {
        List<uint> ids = new List<uint>();
        List<int> parts = UnityEngine.UnityEngineExtends.GetStrSplit(leagues);
        if (parts != null)
        {
            for (int i = 0; i < parts.Count; i++)
            {
                ids.Add((uint)parts[i]);
            }
        }
        return ids;
    }
}
