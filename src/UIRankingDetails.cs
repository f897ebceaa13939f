/*
 * Shows a ranking window with a capped set of recycled rows. Open loads the asset; fillContent
 * then runs OnInit, which casts the window data to RankingDatas, finds widgets by path, and sets
 * the title through CreateTitle. It then fills the viewer's own rank line with ShowMyTitle and
 * builds rows with CreateItem. Each row is painted by FillRankingData and CreateMsg. Both branch
 * on rankingType and, for global rankings, on RankingDataMgr.Instance.SelectOrederType, a shared
 * selection that is read on every fill rather than stored here. Closing raises a world-boss model
 * event before closing the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

public class UIRankingDetails : UIBase
{
    private Transform item;
    private Transform iconQ;
    private UIGrid itemGrid;
    private UIWrapContent m_UIWrap_tab;
    /// <summary>
    /// Set only in OnInit from m_Data. It holds the entry list, myRanking and rankingType, and
    /// every fill method reads it, so OnInit must run before any of them.
    /// </summary>
    private RankingDatas rankingDatas;
    private UILabel myNum;
    private readonly string UIAssetName = "Rankingsub_interface";
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
		// The load is asynchronous and onLoadRes is its callback. In this class onLoadRes only
		// forwards to the base class.
		AssetsMgr.Instance.GetAsset( onLoadRes, "ui.ab", UIAssetName);
    }
    public override void ClickReturnBack()
    {
        CloseWindow();
    }
    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }
    #region 事件处理
    protected override void addEventListener()
    {

    }
    #endregion
    protected override void fillContent()
    {
        // All widget lookup and data filling happens here through OnInit, not in Open.
        OnInit();
    }
    protected override void handleLanguage()
    {

    }
    protected override void removeEventListener()
    {

    }
    protected override void afterFillContent()
    {

    }
    #region Private
    public override void Dispose()
    {
        base.Dispose();
    }
    
    void OnInit()
    {
        // A direct cast, so data of another type throws here. A null m_Data passes the cast and
        // fails at the first member access further on.
        rankingDatas = (RankingDatas)m_Data;
        UIButton Ub_cancel = getElement<UIButton>("Top/BuildFin/Btn_Return");
        // The handler is given by name as a string, so it must keep matching the CloseWindow
        // method.
        setButtonClickEvent(Ub_cancel, this, "CloseWindow");
        iconQ = getChild("Top/Top_my/Icon?");
        UILabel lab_TopName = getElement<UILabel>("Top/BuildFin/lbl_Title");
        // Besides returning the title, CreateTitle sets the Lbl_power label. For world-boss
        // rankings it also hides the Icon? child.
        lab_TopName.text = CreateTitle();
        item = getElement<Transform>("Mid/Darg_Panel/Item");
        itemGrid = getElement<UIGrid>("Mid/Darg_Panel/Panel/Grid");
        // myNum must be fetched before ShowMyTitle runs below, because ShowMyTitle writes to it.
        myNum = getElement<UILabel>("Top/Top_my/Lbl_num");
        UILabel label1 = getElement<UILabel>("Top/Title/Lbl_name");
        label1.text = I18N.T("hero_attribute_6");
        // The wrap component sits on the same object as the grid, so both share one child list.
        m_UIWrap_tab = itemGrid.GetComponent<UIWrapContent>();
        ShowMyTitle();
        CreateItem();
        // The pressed flag is forwarded to ShowTip, so the tip shows while the icon is held and
        // goes away on release.
        setButtonPressEvent(iconQ.gameObject, ShowTip); 
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    void CloseWindow()
    {      
        // The event is raised before Close, while this window is still open.
        EventSysteam.Raise_OnShowWorldBossModel();      
        this.Close();
    }
    /// <summary>
    /// 显示tip
    /// </summary>
    void ShowTip(GameObject go, bool pressed)
    {
        // The tip is placed at the fixed position (119, 445), and the pressed state decides
        // whether it shows or hides.
        UIMgr.Instance.ExplainTips(I18N.T("rank_24"), pressed, new Vector2(119, 445),false);
    }
    void CreateItem()
    {            
            // At most 13 rows are cloned. For example, 50 entries give 13 clones, and 5 entries
            // give 5 clones. Entries past the cap are reached only through the wrap callback that
            // refills these clones.
            int count = rankingDatas.rankingDatas.Count <= 13 ? rankingDatas.rankingDatas.Count : 13;
            for (int i = 0; i < count; i++)
            {
                GameObject rankingItems = GameObject.Instantiate(item.gameObject) as GameObject;
                if (rankingItems)
                {
                    // Rows are named by rank, "1" to "13".
                    rankingItems.name = (i + 1).ToString ();
                    // Passing false keeps the template's local position, rotation and scale under
                    // the grid instead of preserving world values.
                    rankingItems.transform.SetParent(itemGrid.transform, false);
                    FillRankingData(rankingItems, rankingDatas.rankingDatas[i], i + 1);
                }

            }
            // Lays out the fresh children first, so the wrap content starts from a positioned
            // grid.
            itemGrid.Reposition();

            #region UIWrap
            m_UIWrap_tab.onInitializeItem = (o, index, lastIndex) =>
            {
                // The second callback argument is used as a zero-based index into the list, and
                // the shown rank is that index plus 1.
                FillRankingData(o, rankingDatas.rankingDatas[index], index + 1);
            };
            m_UIWrap_tab.ReStart();
            // Cell height is copied from the grid so that wrap spacing matches the grid's own
            // layout.
            m_UIWrap_tab.cellHeight = itemGrid.cellHeight;
            // The bound is the full entry count, not the 13-row cap.
            m_UIWrap_tab.maxIndex = rankingDatas.rankingDatas.Count;
            #endregion     
        }

    /// <summary>
    /// Ranks 1 to 3 show the sprite "Ranking1" to "Ranking3" and hide the number. Higher ranks show
    /// the number instead, so rank 7 shows the label "7". The BG_kuang frame appears only on the
    /// row whose rank equals myRanking. A myRanking of 0 or below matches no row, since ranks start
    /// at 1.
    /// </summary>
    void FillRankingData(GameObject itemModle, RankingData data, int rangking)
    {
        UILabel rankingLabel = getElement<UILabel>(itemModle.transform, "ranking");
        UISprite rankingSprite = getElement<UISprite>(itemModle.transform, "rankingIcon");
        rankingLabel.gameObject.SetActive(rangking > 3);
        rankingSprite.gameObject.SetActive(rangking <= 3);
        rankingLabel.text = rangking.ToString();
        UISprite icon_Kuang = getElement<UISprite>(itemModle.transform, "BG_kuang");
        icon_Kuang.gameObject.SetActive(rangking == rankingDatas.myRanking);
        // Set even when the sprite is hidden. Rank 7 gets "Ranking7" but stays invisible.
        rankingSprite.spriteName = string.Format("Ranking{0}", rangking);
        UILabel rankingNum = getElement<UILabel>(itemModle.transform, "Lbl_num");
        // N0 groups digits in the current culture with no decimals. For example, 1234567 becomes
        // "1,234,567" where the group separator is a comma.
        rankingNum.text = string.Format("{0:N0}", data.scores);
        CreateMsg(itemModle, data);
    }

    /// <summary>
    /// Returns the title text and, for most order types, also sets the Lbl_power column label. The
    /// kill-monster, destroy, fight-win and global-league-end types use rank_3 and leave Lbl_power
    /// unchanged. A rankingType that is neither global nor world boss returns an empty string.
    /// </summary>
    string CreateTitle()
    {
        UILabel Lable_power = getElement<UILabel>("Top/Title/Lbl_power");
        string title_str = string.Empty;
        if (rankingDatas.rankingType == RankType.GlobalRanking)
        {
            switch (RankingDataMgr.Instance.SelectOrederType)
            {
                case OrederType.oreder_type_player_power:
                    title_str = I18N.T("rank_3");
                    Lable_power.text = I18N.T("rank_18");
                    break;
                case OrederType.oreder_type_hero_level:
                    title_str = I18N.T("rank_5");
                    Lable_power.text = I18N.T("rank_20");
                    break;
                case OrederType.oreder_type_castle_level:
                    title_str = I18N.T("rank_4");
                    Lable_power.text = I18N.T("rank_19");
                    break;
                case OrederType.oreder_type_league_power:
                    title_str = I18N.T("rank_8");
                    Lable_power.text = I18N.T("rank_22");
                    break;
			case OrederType.oreder_type_league_level:
				title_str = I18N.T("rank_9");
				Lable_power.text = I18N.T("rank_23");
				break;						
				   
                case OrederType.oreder_type_kill_enemy:
                    title_str = I18N.T("rank_6");
                    Lable_power.text = I18N.T("rank_21");
                    break;
                case OrederType.oreder_type_kill_monster:
                    title_str = I18N.T("rank_3");
                    break;
                case OrederType.oreder_type_destroy_tribe:
                    title_str = I18N.T("rank_3");
                    break;
                case OrederType.oreder_type_destroy_castle:
                    title_str = I18N.T("rank_3");
                    break;
                case OrederType.oreder_type_fight_win:
                    title_str = I18N.T("rank_3");
                    break;
				case OrederType.oreder_type_league_kill_enemy:
					title_str = I18N.T("rank_10");
					Lable_power.text = I18N.T("rank_21");
					break;
				case OrederType.oreder_type_global_league_end:
					title_str = I18N.T("rank_3");
					break;
                default:
                    break;
            }
        }
        else if (rankingDatas.rankingType == RankType.WorldBoss)
        {
            // World-boss rankings hide the tip icon. OnInit still attaches its press handler
            // afterwards.
            getChild("Top/Top_my/Icon?").gameObject.SetActive(false);
            title_str = I18N.T("world_boss_13");
            Lable_power.text = I18N.T("world_boss_14");
        }       

        return title_str;
    }

    /// <summary>
    /// Chooses which of the city icon, league flag or player picture is visible and fills the two
    /// name labels. The choice depends on ranking and order type. Order types with no case here
    /// leave the row's widgets as they already are, which matters because wrap rows get refilled.
    /// </summary>
    void CreateMsg(GameObject itemModle, RankingData data)
    {
        UILabel userName = getElement<UILabel>(itemModle.transform, "Lbl_name");
        UILabel legueName = getElement<UILabel>(itemModle.transform, "Lbl_Alliance");
        UISprite userPicture = getElement<UISprite>(itemModle.transform, "Icon_pecture");
        UISprite cityIcon = getElement<UISprite>(itemModle.transform, "Icon_city");
        Transform flag = getElement<Transform>(itemModle.transform, "flag");
        if (rankingDatas.rankingType == RankType.GlobalRanking)
        {
            switch (RankingDataMgr.Instance.SelectOrederType)
            {
                case OrederType.oreder_type_player_power:
                    cityIcon.gameObject.SetActive(false);
                    flag.gameObject.SetActive(false);
                    userPicture.gameObject.SetActive(true);
                    userPicture.spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)data.playerIcon, "icon");
                    // Example: a league "Alpha" with tag "ALP" and player "Bob" gives "(ALP)Bob".
                    // With an empty leagueName the result is just "Bob", and the league line below
                    // is hidden. The test is on leagueName, but the text shown is legueTag.
                    userName.text = string.Format("{0}{1}", !string.IsNullOrEmpty(data.leagueName) ? string.Format("({0})", data.legueTag) : string.Empty, data.playerName);
                    legueName.text = string.Format(I18N.T("rank_11"), data.leagueName);
                    legueName.gameObject.SetActive(!string.IsNullOrEmpty(data.leagueName));
                    break;
                case OrederType.oreder_type_hero_level:
                    cityIcon.gameObject.SetActive(false);
                    flag.gameObject.SetActive(false);
                    userPicture.gameObject.SetActive(true);
                    // For hero level, the hero name goes in the main label, and the player with
                    // league tag moves to the second label.
                    userPicture.spriteName = HeroMgr.Instance.ShowHeroIcon(data.playerIcon, 1);
                    legueName.text = string.Format("{0}{1}", !string.IsNullOrEmpty(data.leagueName) ? string.Format("({0})", data.legueTag) : string.Empty, data.playerName);
                    userName.text = data.heroName;
                    break;
                case OrederType.oreder_type_castle_level:
                    cityIcon.gameObject.SetActive(true);
                    flag.gameObject.SetActive(false);
                    userPicture.gameObject.SetActive(false);
                    // For castle level, the city name takes the main label, and the owner with
                    // league tag goes to the second label.
                    legueName.text = string.Format("{0}{1}", !string.IsNullOrEmpty(data.leagueName) ? string.Format("({0})", data.legueTag) : string.Empty, data.playerName);
                    userName.text = data.cityName;
                    break;
                case OrederType.oreder_type_league_power:
				case OrederType.oreder_type_league_level:
				case OrederType.oreder_type_league_kill_enemy:		
				case OrederType.oreder_type_global_league_end:	
                    cityIcon.gameObject.SetActive(false);
                    flag.gameObject.SetActive(true);
                    userPicture.gameObject.SetActive(false);
                    // Builds the flag from the entry's leagueFlagInfo at small scale, using the
                    // first LeagueFlag_Item found under the flag object.
                    flag.GetComponentInChildren<LeagueFlag_Item>().InitFields(new LeagueFlagInfo(data.leagueFlagInfo), Unitscale.Small);
                    userName.text = data.leagueName;
                    // League rankings show the league name as the main text, and rank_12 is
                    // formatted with the player name.
                    legueName.text = string.Format(I18N.T("rank_12"), data.playerName);               
                    break;
                case OrederType.oreder_type_kill_enemy:
                case OrederType.oreder_type_kill_monster:
                case OrederType.oreder_type_destroy_tribe:
                case OrederType.oreder_type_destroy_castle:
                case OrederType.oreder_type_fight_win:
                    cityIcon.gameObject.SetActive(false);
                    flag.gameObject.SetActive(false);
                    userPicture.gameObject.SetActive(true);
                    userPicture.spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)data.playerIcon, "icon");
                    userName.text = string.Format("{0}{1}", !string.IsNullOrEmpty(data.leagueName) ? string.Format("({0})", data.legueTag) : string.Empty, data.playerName);
                    legueName.text = string.Format(I18N.T("rank_11"), data.leagueName);
                    legueName.gameObject.SetActive(!string.IsNullOrEmpty(data.leagueName));
                    break;
            }
        }
        else if (rankingDatas.rankingType == RankType.WorldBoss)
        {
            // World-boss rows use the same avatar and tag layout as the player-power case.
            cityIcon.gameObject.SetActive(false);
            flag.gameObject.SetActive(false);
            userPicture.gameObject.SetActive(true);
            userPicture.spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)data.playerIcon, "icon");
            userName.text = string.Format("{0}{1}", !string.IsNullOrEmpty(data.leagueName) ? string.Format("({0})", data.legueTag) : string.Empty, data.playerName);
            legueName.text = string.Format(I18N.T("rank_11"), data.leagueName);
            legueName.gameObject.SetActive(!string.IsNullOrEmpty(data.leagueName));
        }
    }

    /// <summary>
    /// Starts from the unranked text union_120 and then lets the order type override it. The rank
    /// number shows only when myRanking is above 0. Example: player power with myRanking 0 keeps
    /// union_120, while hero level always switches to rank_14, even when unranked.
    /// </summary>
    void ShowMyTitle()
    {
        UILabel label_des = getElement<UILabel>("Top/Top_my/Lbl_des");
        label_des.gameObject.SetActive(true);
        myNum.text = rankingDatas.myRanking.ToString();
        if (rankingDatas.myRanking <= 0)
        {   //未上榜
            label_des.text = I18N.T("union_120");
        }
        myNum.gameObject.SetActive(rankingDatas.myRanking > 0);
        if (rankingDatas.rankingType == RankType.GlobalRanking)
        {
            switch (RankingDataMgr.Instance.SelectOrederType)
            {
                case OrederType.oreder_type_player_power:
                    if (rankingDatas.myRanking > 0)
                    {
                        label_des.text = I18N.T("rank_13");
                    }
                    break;
                case OrederType.oreder_type_castle_level:
                    if (rankingDatas.myRanking > 0)
                    {
                        label_des.text = I18N.T("rank_15");
                    }
                    break;
                case OrederType.oreder_type_hero_level:
                    label_des.text = I18N.T("rank_14");
                    break;
                case OrederType.oreder_type_league_power:
			
				case OrederType.oreder_type_league_level:

				case OrederType.oreder_type_league_kill_enemy:
				
				case OrederType.oreder_type_global_league_end:
					// League types have three outcomes. A viewer in a league and ranked gets
					// rank_17. A viewer with no league gets rank_16, whatever the rank. A viewer
					// in a league but unranked keeps union_120.
					if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueID > 0 && rankingDatas.myRanking > 0)
					{
						label_des.text = I18N.T("rank_17");
					}
					if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueID <= 0)
					{
						label_des.text = I18N.T("rank_16");
					}					
					break;						
				   				
                case OrederType.oreder_type_kill_enemy:
                    if (rankingDatas.myRanking > 0)
                    {
                        label_des.text = I18N.T("rank_13");
                    }
                    break;
                case OrederType.oreder_type_kill_monster:
                    if (rankingDatas.myRanking > 0)
                    {
                        label_des.text = I18N.T("rank_13");
                    }
                    break;
                case OrederType.oreder_type_destroy_tribe:
                    if (rankingDatas.myRanking > 0)
                    {
                        label_des.text = I18N.T("rank_13");
                    }
                    break;
                case OrederType.oreder_type_destroy_castle:
                    if (rankingDatas.myRanking > 0)
                    {
                        label_des.text = I18N.T("rank_13");
                    }
                    break;
                case OrederType.oreder_type_fight_win:
                    if (rankingDatas.myRanking > 0)
                    {
                        label_des.text = I18N.T("rank_13");
                    }
                    break;
                default:
                    break;
            }
        }
        else if (rankingDatas.rankingType == RankType.WorldBoss)
        {
            // World-boss rankings always show rank_13, replacing union_120 even for an unranked
            // viewer.
            label_des.text = I18N.T("rank_13");
        }
    }

    #endregion
}
