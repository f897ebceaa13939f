using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// Player and league search, paged, and the saved state of a one-time interface effect. GameMgr
/// adds it; Instance is set in Awake.
/// </summary>
public class CommonMgr : MonoBehaviour
{
    private const string UIEffStateKey = "UIEffState";

    public static CommonMgr Instance { get; private set; }

    /// <summary>
    /// The latest page of results only; the search page appends it to its own list.
    /// </summary>
    public List<SearchPlayerInfo> SearchPlayerInfoGroup = new List<SearchPlayerInfo>();
    public List<SearchLeagueInfo> SearchLeagueInfoGroup = new List<SearchLeagueInfo>();

    /// <summary>
    /// Index the next page starts from, and whether the last page has come, per tab.
    /// </summary>
    public int Next_playerIndex;
    public bool IsLast_player;
    public int Next_AlliceIndex;
    public bool IsLast_Allice;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Searches players (type 1) or leagues (type 2) by name from index on. With paging the next
    /// page index moves on by the results received. EventSysteam.SearchInfo is raised when the
    /// answer has arrived.
    /// </summary>
    public void c2s_search_player_or_league_requestEx(int type, string key, int index = 0, bool paging = false)
    {
        c2s_search_player_or_league_request request = new c2s_search_player_or_league_request();
        request.type = type;
        request.key = key;
        request.index = index;
        Utils.Send(message_id.c2s_search_player_or_league_request, request, delegate(byte[] data)
        {
            s2c_search_player_or_league_response response = Serialize.Gamelogic_Deserialize<s2c_search_player_or_league_response>(data);
            if (!Utils.ReplyOk(response.error_code))
            {
                return;
            }
            if (type == 1)
            {
                SearchPlayerInfoGroup.Clear();
                if (response.player_list != null)
                {
                    SearchPlayerInfoGroup.AddRange(response.player_list.player_info);
                }
                if (paging)
                {
                    Next_playerIndex = index + SearchPlayerInfoGroup.Count;
                    IsLast_player = response.is_last;
                }
            }
            else
            {
                SearchLeagueInfoGroup.Clear();
                if (response.league_list != null)
                {
                    SearchLeagueInfoGroup.AddRange(response.league_list.league_info);
                }
                if (paging)
                {
                    Next_AlliceIndex = index + SearchLeagueInfoGroup.Count;
                    IsLast_Allice = response.is_last;
                }
            }
            EventSysteam.Raise_SearchInfo();
        });
    }

    /// <summary>
    /// True until SaveUIEffState has stored that the effect was seen.
    /// </summary>
    public bool IsShowEff()
    {
        return PlayerPrefs.GetInt(UIEffStateKey, 1) == 1;
    }

    public void SaveUIEffState()
    {
        PlayerPrefs.SetInt(UIEffStateKey, 0);
    }
}
