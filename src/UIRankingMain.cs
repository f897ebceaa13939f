/*
 * Ranking screen window. Open loads the Ranking_ListUI prefab from the ui.ab bundle through
 * AssetsMgr, and fillContent wires the screen through OnInit. Seven ranking buttons, four in the
 * player section and three in the alliance section, each request one order type from
 * RankingDataMgr. Their labels and the section titles are set from translation keys. Both the
 * return button and ClickReturnBack close the window.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIRankingMain : UIBase
{

    /// <summary>
    /// Prefab name passed to AssetsMgr.GetAsset in Open.
    /// </summary>
    private readonly string UIAssetName = "Ranking_ListUI"; 
	public UIRankingMain()
	{

	}

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // onLoadRes is passed as the callback that receives the loaded objects.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    { 
        // No handling of its own; the base class processes the loaded objects.
        base.onLoadRes(gos);
    }

    /// <summary>
    /// No listeners are registered, so removeEventListener has nothing to undo.
    /// </summary>
    protected override void addEventListener()
    {
        
    }

    protected override void fillContent()
    {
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


    public override void Dispose()
    {
        base.Dispose();
    }

    /// <summary>
    /// Handlers are appended with onClick.Add, so running this again on the same loaded UI would
    /// send one extra request per click.
    /// </summary>
    void OnInit()
    {
        // Each entry's button is its Bg_bottom child, and its text is the sibling Lbl under the
        // same entry.
        UIButton btn_strength = getElement<UIButton>("Mid/Drag_Panel/Panel/Grid/Strength/Bg_bottom");
        btn_strength.onClick.Add(new EventDelegate(() =>
        {
            // Player power ranking; the order type is the only argument that differs between
            // buttons.
            RankingDataMgr.Instance.Get_Ranking_Data(proto.new_message.OrederType.oreder_type_player_power);
        }));
        UILabel btn_strength_Lbl = getElement<UILabel>("Mid/Drag_Panel/Panel/Grid/Strength/Lbl");
        btn_strength_Lbl.text = I18N.T("rank_3");


        UIButton btn_CityLv = getElement<UIButton>("Mid/Drag_Panel/Panel/Grid/CityLv/Bg_bottom");
        btn_CityLv.onClick.Add(new EventDelegate(() =>
        {
            RankingDataMgr.Instance.Get_Ranking_Data(proto.new_message.OrederType.oreder_type_castle_level);
        }));
        UILabel btn_CityLv_Lbl = getElement<UILabel>("Mid/Drag_Panel/Panel/Grid/CityLv/Lbl");
        btn_CityLv_Lbl.text = I18N.T("rank_4");

        UIButton btn_HeroLv = getElement<UIButton>("Mid/Drag_Panel/Panel/Grid/HeroLv/Bg_bottom");
        btn_HeroLv.onClick.Add(new EventDelegate(() =>
        {
            RankingDataMgr.Instance.Get_Ranking_Data(proto.new_message.OrederType.oreder_type_hero_level);
        }));
        UILabel btn_HeroLv_Lbl = getElement<UILabel>("Mid/Drag_Panel/Panel/Grid/HeroLv/Lbl");
        btn_HeroLv_Lbl.text = I18N.T("rank_5");

        UIButton btn_FightEnemy = getElement<UIButton>("Mid/Drag_Panel/Panel/Grid/FightEnemy/Bg_bottom");
        btn_FightEnemy.onClick.Add(new EventDelegate(() =>
        {
            RankingDataMgr.Instance.Get_Ranking_Data(proto.new_message.OrederType.oreder_type_kill_enemy);
        }));
        UILabel btn_FightEnemy_Lbl = getElement<UILabel>("Mid/Drag_Panel/Panel/Grid/FightEnemy/Lbl");
        btn_FightEnemy_Lbl.text = I18N.T("rank_6");


        // Alliance rankings sit under Bottom, player rankings under Mid.
        UIButton btn_Alliance_Strength = getElement<UIButton>("Bottom/Drag_Panel/Panel/Grid/AStrength/Bg_bottom");
        btn_Alliance_Strength.onClick.Add(new EventDelegate(() =>
        {
            RankingDataMgr.Instance.Get_Ranking_Data(proto.new_message.OrederType.oreder_type_league_power);
        }));
        UILabel btn_Alliance_Strength_Lbl = getElement<UILabel>("Bottom/Drag_Panel/Panel/Grid/AStrength/Lbl");
        btn_Alliance_Strength_Lbl.text = I18N.T("rank_8");


        UIButton btn_Alliance_Lv = getElement<UIButton>("Bottom/Drag_Panel/Panel/Grid/Alv/Bg_bottom");
        btn_Alliance_Lv.onClick.Add(new EventDelegate(() =>
        {
            RankingDataMgr.Instance.Get_Ranking_Data(proto.new_message.OrederType.oreder_type_league_level);
        }));
        UILabel btn_Alliance_Lv_Lbl = getElement<UILabel>("Bottom/Drag_Panel/Panel/Grid/Alv/Lbl");
        btn_Alliance_Lv_Lbl.text = I18N.T("rank_9");



        UIButton btn_Alliance_Kill = getElement<UIButton>("Bottom/Drag_Panel/Panel/Grid/AFightEnemy/Bg_bottom");
        btn_Alliance_Kill.onClick.Add(new EventDelegate(() =>
        {
            RankingDataMgr.Instance.Get_Ranking_Data(proto.new_message.OrederType.oreder_type_league_kill_enemy);
        }));
        UILabel btn_Alliance_Kill_Lbl = getElement<UILabel>("Bottom/Drag_Panel/Panel/Grid/AFightEnemy/Lbl");
        btn_Alliance_Kill_Lbl.text = I18N.T("rank_10");

        UIButton btn_Return = getElement<UIButton>("Top/BuildFin/Btn_Return");
        // Close is passed straight in as the delegate, so the return button closes the window
        // without a wrapper.
        btn_Return.onClick.Add(new EventDelegate(Close));
        UILabel mainlbl = getElement<UILabel>("Top/BuildFin/lbl_Title");
        mainlbl.text = I18N.T("rank_1");
        // Section headers for the player and alliance lists.
        UILabel Player = getElement<UILabel>("Mid/Top/Lbl");
        Player.text = I18N.T("rank_2");
        UILabel Alliance = getElement<UILabel>("Bottom/Top/Lbl");
        Alliance.text = I18N.T("rank_7");

    }

    /// <summary>
    /// The back action closes the window in the same way as the return button.
    /// </summary>
    public override void ClickReturnBack()
    {
        this.Close();
    }
  
}
