/*
 * Requests a ranking list from the game server and turns the reply into the rows the ranking
 * details page shows. Get_Ranking_Data records the chosen order type in SelectOrederType,
 * serializes the request and registers Ranking_Data_Response as the reply callback. On success
 * that callback uses the reply's order type to pick one of three lists. It converts each entry
 * through the matching CreateRankingData overload, wraps the rows with the player's own rank in a
 * RankingDatas and opens UI_Ranking_Details with it. On failure it only logs the error code.
 */
using System;
using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// 排行数据管理
/// </summary>
public class RankingDataMgr
{
    /// <summary>
    /// 单例
    /// </summary>
    private static RankingDataMgr inst;

    /// <summary>
    /// 当前选择的排序条件
    /// </summary>
    public OrederType SelectOrederType;

    /// <summary>
    /// 构造函数
    /// </summary>
    private RankingDataMgr()
    {
    }

    /// <summary>
    /// 获取单例
    /// </summary>
    public static RankingDataMgr Instance
    {
        get
        {
            // Created on first access and reused afterwards; the constructor is private, so this
            // property is the only way to obtain an instance.
            if (inst == null)
            {
                inst = new RankingDataMgr();
            }
            return inst;
        }
    }

    /// <summary>
    /// 请求排行数据
    /// orederType 请求的排行类型
    /// </summary>
    public void Get_Ranking_Data(OrederType orederType)
    {
        c2s_order_list_request request = new c2s_order_list_request();
        request.order_type = orederType;
        Byte[] msg = Serialize.GetProtocolBuffer(request);
        // Stored before the reply comes back, so it holds the last requested type whether or not
        // the server answers with success.
        SelectOrederType = orederType;
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_order_list_request, msg, Ranking_Data_Response);
    }

    /// <summary>
    /// 获取排行数据结果
    /// </summary>
    private void Ranking_Data_Response(byte[] msg)
    {
        s2c_order_list_response respone = Serialize.Gamelogic_Deserialize<s2c_order_list_response>(msg);
        if (respone.error_code == (int)error_id.error_id_noerror)
        {
            RankingDatas rankingDatas = new RankingDatas();
            rankingDatas.myRanking = respone.my_order;
            // Every ranking built here is marked global, whatever the order type.
            rankingDatas.rankingType = RankType.GlobalRanking;
            List<RankingData> rankingData = new List<RankingData>();
            // The reply's own order type, not SelectOrederType, chooses the list; a type not
            // listed below leaves the rows empty but the page still opens.
            switch (respone.order_type)
            {
                case OrederType.oreder_type_player_power:
                case OrederType.oreder_type_kill_enemy:
                case OrederType.oreder_type_kill_monster:
                case OrederType.oreder_type_destroy_tribe:
                case OrederType.oreder_type_destroy_castle:
                case OrederType.oreder_type_fight_win:
                    for (int i = 0; i < respone.player_order_list.Count; i++)
                    {
                        RankingData tempData = CreateRankingData(respone.player_order_list[i]);
                        rankingData.Add(tempData);
                    }
                    break;

                case OrederType.oreder_type_castle_level:
                    for (int i = 0; i < respone.city_hero_order_list.Count; i++)
                    {
                        RankingData tempData = CreateRankingData(respone.city_hero_order_list[i]);
                        // The city/hero converter copies the same name into both cityName and
                        // heroName, so castle-level rows blank the hero name and keep only the
                        // city name.
                        tempData.heroName = string.Empty;
                        rankingData.Add(tempData);
                    }
                    break;

                case OrederType.oreder_type_hero_level:
                    for (int i = 0; i < respone.city_hero_order_list.Count; i++)
                    {
                        RankingData tempData = CreateRankingData(respone.city_hero_order_list[i]);
                        // Hero-level rows keep the hero name and blank the city name, the reverse
                        // of the castle-level case.
                        tempData.cityName = string.Empty;
                        rankingData.Add(tempData);
                    }
                    break;

                case OrederType.oreder_type_league_power:
                case OrederType.oreder_type_league_level:
                case OrederType.oreder_type_league_kill_enemy:
                case OrederType.oreder_type_global_league_end:
                    for (int i = 0; i < respone.league_orede_list.Count; i++)
                    {
                        RankingData tempData = CreateRankingData(respone.league_orede_list[i]);
                        rankingData.Add(tempData);
                    }
                    break;
            }
            
            rankingDatas.rankingDatas = rankingData;
            UIMgr.Instance.Open(EUIPage.UI_Ranking_Details, rankingDatas);
        }
        else
        {
            // No page is opened on failure; the error code is only logged.
            UnityEngine.Debug.LogError(string.Format("Get Ranking Data error id is {0}", respone.error_code));
        }
        
    }

    /// <summary>
    /// 信息转换
    /// </summary>
    private RankingData CreateRankingData(OrderPlayerData orderPlayerData)
    {
        RankingData rankingData = new RankingData();
        rankingData.playerName = orderPlayerData.player_name;
        rankingData.playerIcon = orderPlayerData.player_icon;
        rankingData.leagueName = orderPlayerData.league_name;
        rankingData.legueTag = orderPlayerData.league_tag;
        rankingData.scores = orderPlayerData.scores;
        return rankingData;
    }

    /// <summary>
    /// 信息转换
    /// </summary>
    private RankingData CreateRankingData(OrderCityOrHeroData orderCityOrHeroData)
    {
        RankingData rankingData = new RankingData();
        rankingData.playerName = orderCityOrHeroData.player_name;
        rankingData.playerIcon = orderCityOrHeroData.player_icon;
        rankingData.cityName = orderCityOrHeroData.name;
        rankingData.heroName = orderCityOrHeroData.name;
        rankingData.legueTag = orderCityOrHeroData.league_tag;
        rankingData.scores = orderCityOrHeroData.scores;
        return rankingData;
    }

    /// <summary>
    /// 信息转换
    /// </summary>
    private RankingData CreateRankingData(OrderLeagueData orderLeagueData)
    {
        RankingData rankingData = new RankingData();
        // League rows use the leader's name as playerName and carry flag info instead of a player
        // icon.
        rankingData.playerName = orderLeagueData.leader_name;
        rankingData.leagueName = orderLeagueData.league_name;
        rankingData.leagueFlagInfo = orderLeagueData.flag_info;
        rankingData.scores = orderLeagueData.scores;
        return rankingData;
    }
}

/// <summary>
/// 排行数据
/// </summary>
public class RankingDatas
{
    /// <summary>
    /// 排行数据
    /// </summary>
    public List<RankingData> rankingDatas;

    /// <summary>
    /// 玩家排名
    /// </summary>
    public int myRanking;

    /// <summary>
    /// 排行类型
    /// </summary>
    public RankType rankingType;
}
