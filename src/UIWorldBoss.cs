using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

/// <summary>
/// World boss event page from TickMgr.WorldBossStateResponse: the event (activity_center row
/// bossID), its state and time left, the boss cell, and the player's rank and score. Go moves the
/// map to the boss, Rank asks for the boss ranking and shows it in the ranking page, Rule opens the
/// rules popup (monster_thatPOP type 3). The boss model hides while those pages are on top; they
/// raise OnShowWorldBossModel when they close.
/// </summary>
public class UIWorldBoss : UIBase
{
    private readonly string UIAssetName = "World_BossUI";
    private s2c_WorldBoss_State_response m_state;
    private GameObject m_Model;
    private UILabel m_lbl_Time;
    private float m_openTime;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventSysteam.OnShowWorldBossModel += ShowModel;
    }

    protected override void removeEventListener()
    {
        EventSysteam.OnShowWorldBossModel -= ShowModel;
    }

    protected override void fillContent()
    {
        m_state = TickMgr.Instance.WorldBossStateResponse;
        m_Model = getChild("Model").gameObject;
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        setButtonClickEvent(getChild("Bottom/Btn_Go"), OnGo);
        setButtonClickEvent(getChild("Bottom/Btn_Rank"), OnRank);
        setButtonClickEvent(getChild("Bottom/Btn_Rule"), OnRule);
        getElement<UILabel>("Top/lbl_Title").text = I18N.T(ConfigMgr.Instance.getValue(m_state.bossID, "event_word_key", "activity_center"));
        getElement<UILabel>("Mid/lbl_Des").text = I18N.T(ConfigMgr.Instance.getValue(m_state.bossID, "event_description_key", "activity_center"));
        getElement<UILabel>("Mid/lbl_Pos").text = UIUsefulTool.FormatKXYPos(DataMgr.Instance.UserData.KingID, m_state.gridX, m_state.gridY);
        getElement<UILabel>("Mid/lbl_Rank").text = m_state.rank.ToString();
        getElement<UILabel>("Mid/lbl_Score").text = m_state.score.ToString("N0");
        m_lbl_Time = getElement<UILabel>("Mid/lbl_Time");
        m_openTime = Time.time;
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    /// <summary>
    /// State 0 ended, 1 preparing with a countdown, any other value running (as on the main
    /// screen's boss button).
    /// </summary>
    private void UpdateTime()
    {
        if (m_state.state == 0)
        {
            m_lbl_Time.text = string.Empty;
        }
        else if (m_state.state == 1)
        {
            m_lbl_Time.text = UIUsefulTool.FormatTimeStr(Mathf.Max(0, (int)m_state.left_time - Mathf.FloorToInt(Time.time - m_openTime)));
        }
        else
        {
            m_lbl_Time.text = I18N.T("world_boss_12");
        }
    }

    private void ShowModel()
    {
        m_Model.SetActive(true);
    }

    private void OnGo(GameObject go)
    {
        Close();
        UnityEngineExtends.Click_Btn_GotoTar(DataMgr.Instance.UserData.KingID, m_state.gridX, m_state.gridY);
    }

    private void OnRank(GameObject go)
    {
        Utils.Send(message_id.c2s_WorldBoss_Order_request, new c2s_WorldBoss_Order_request(), OnRankResponse);
    }

    private void OnRankResponse(byte[] msg)
    {
        s2c_WorldBoss_Order_response response = Serialize.Gamelogic_Deserialize<s2c_WorldBoss_Order_response>(msg);
        RankingDatas datas = new RankingDatas();
        datas.rankingType = RankType.WorldBoss;
        datas.myRanking = m_state.rank;
        datas.rankingDatas = new List<RankingData>();
        foreach (OrderPlayerData player in response.player_order_list)
        {
            RankingData data = new RankingData();
            data.playerName = player.player_name;
            data.playerIcon = player.player_icon;
            data.leagueName = player.league_name;
            data.legueTag = player.league_tag;
            data.scores = player.scores;
            datas.rankingDatas.Add(data);
        }
        m_Model.SetActive(false);
        UIMgr.Instance.Open(EUIPage.UI_Ranking_Details, datas);
    }

    private void OnRule(GameObject go)
    {
        m_Model.SetActive(false);
        UIMgr.Instance.Open(EUIPage.UI_monster_thatPOP, 3);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
