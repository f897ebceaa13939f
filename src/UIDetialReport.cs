/*
 * Builds a detailed battle-report page that lists attacking and defending troops, grouped by
 * player. When the page's asset loads, fillContent runs InitFields. InitFields binds the scene
 * nodes and calls Init, which reads the report from m_Data. The before-battle lists of each side
 * are matched against the after-battle lists to build per-player troop lists in two dictionaries.
 * Init_Army then clones one block per player and one row per troop into the report grid, stacking
 * each block under the previous one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDetialReport : UIBase 
{
    /// <summary>
    /// Height in pixels of one row in a player block; the block background is sized as a multiple
    /// of it.
    /// </summary>
    private const int m_item_height = 40;

    private readonly string UIAssetName = "DetialReportUI";

    /// <summary>
    /// Set only in Init, from m_Data; every fill step below reads from it.
    /// </summary>
    private Email_Battle_Info m_BattleReportInfo;
    private Transform m_Grid;
    /// <summary>
    /// Template for a whole player block; its description label and column headers are set once
    /// here, so every clone inherits them.
    /// </summary>
    private GameObject m_Item;
    private UILabel m_lbl_des;
    /// <summary>
    /// Template for one troop row; its four labels are rewritten before each clone is made.
    /// </summary>
    private GameObject m_CountItem;
    private UILabel m_lbl_CountName;
    private UILabel m_lbl_CountCont0;
    private UILabel m_lbl_CountCont1;
    private UILabel m_lbl_CountCont2;
    private UIButton m_Btn_Back;

    /// <summary>
    /// Blocks already placed, in order; each new block anchors its top to the last one, at index
    /// list_cout - 1.
    /// </summary>
    private List<GameObject> List_Item = new List<GameObject>();
    private int list_cout = 0;

    /// <summary>
    /// Attacking troops keyed by player id, built by Fill_Army_Info; Dic_D_Army_info holds the
    /// defenders the same way.
    /// </summary>
    Dictionary<ulong, List<Army_Info>> Dic_Army_info = new Dictionary<ulong, List<Army_Info>>();
    Dictionary<ulong, List<Army_Info>> Dic_D_Army_info = new Dictionary<ulong, List<Army_Info>>();

    public UIDetialReport() { }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }
    protected override void addEventListener()
    {
    }
    protected override void fillContent()
    {
        InitFields();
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

    #region InitFields
    /// <summary>
    /// Binds every node and template that the fill steps use, so Init must stay at the end of this
    /// method.
    /// </summary>
    void InitFields()
    {
        getChild("BlackBg/lbl_name").GetComponent<UILabel>().text = I18N.T("ui_report_14");
        m_Grid = getChild("Report_Grid/Panel/Grid");
        m_Item = getChild("ArmyItem").gameObject;
        m_lbl_des = m_Item.transform.FindChild("lbl_des").GetComponent<UILabel>();
        getElement<UILabel>(m_Item.transform, "title/lbl_name/lbl").text = I18N.T("ui_report_21");
        getElement<UILabel>(m_Item.transform, "title/lbl_cont0/lbl").text = I18N.T("ui_report_12");
        getElement<UILabel>(m_Item.transform, "title/lbl_cont1/lbl").text = I18N.T("ui_report_10");
        getElement<UILabel>(m_Item.transform, "title/lbl_cont2/lbl").text = I18N.T("ui_report_11");

        m_CountItem = getChild("Countitem").gameObject;
        m_lbl_CountName = getElement<UILabel>(m_CountItem.transform, "lbl_name/lbl");
        m_lbl_CountCont0 = getElement<UILabel>(m_CountItem.transform, "lbl_cont0/lbl");
        m_lbl_CountCont1 = getElement<UILabel>(m_CountItem.transform, "lbl_cont1/lbl");
        m_lbl_CountCont2 = getElement<UILabel>(m_CountItem.transform, "lbl_cont2/lbl");

        m_Btn_Back = getChild("BlackBg/Btn_Back").GetComponent<UIButton>();
        setButtonClickEvent(m_Btn_Back, this, "OnClosePanel");


        Init();
    }

    #endregion

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    void Init()
    {
        // A data object of any other type leaves this null.
        m_BattleReportInfo = m_Data as Email_Battle_Info;
        Fill_Army_Info();
    }

    /// <summary>
    /// For each before-battle entry, looks for the after-battle entry with the same AID and userid
    /// and copies that entry's counts into a new row. For example, before_attack holding player 5's
    /// AID 3 and AID 4 gives Dic_Army_info[5] two rows, in before-list order. Defenders go through
    /// the same steps. Init_Army runs only after both dictionaries are built.
    /// </summary>
    void Fill_Army_Info()
    {
        for (int i = 0; i < m_BattleReportInfo.before_attack.Count; i++)
        {
            if (!Dic_Army_info.ContainsKey(m_BattleReportInfo.before_attack[i].userid))
            {
                Dic_Army_info.Add(m_BattleReportInfo.before_attack[i].userid, new List<Army_Info>());
            }

            // With no matching after-battle entry, the row keeps Army_Info's default values; if
            // several match, the last one wins.
            Army_Info tempInfo = new Army_Info();
            for (int j = 0; j < m_BattleReportInfo.after_attack.Count; j++)
            {
                if (m_BattleReportInfo.after_attack[j].AID == m_BattleReportInfo.before_attack[i].AID && m_BattleReportInfo.after_attack[j].userid == m_BattleReportInfo.before_attack[i].userid)
                {
                    tempInfo.AID = m_BattleReportInfo.before_attack[i].AID;
                    tempInfo.ACount = m_BattleReportInfo.after_attack[j].ACount;
                    tempInfo.hurtCont = m_BattleReportInfo.after_attack[j].hurtCont;
                    tempInfo.DeadCont = m_BattleReportInfo.after_attack[j].DeadCont;
                }
            }
            Dic_Army_info[m_BattleReportInfo.before_attack[i].userid].Add(tempInfo);

        }

        for (int i = 0; i < m_BattleReportInfo.before_defense.Count; i++)
        {
            if (!Dic_D_Army_info.ContainsKey(m_BattleReportInfo.before_defense[i].userid))
            {
                Dic_D_Army_info.Add(m_BattleReportInfo.before_defense[i].userid, new List<Army_Info>());
            }
            Army_Info tempInfo = new Army_Info();
            for (int j = 0; j < m_BattleReportInfo.after_defense.Count; j++)
            {
                // Defense entries match on both troop id and player id, because several defending
                // players can field the same troop type.
                if (m_BattleReportInfo.before_defense[i].AID == m_BattleReportInfo.after_defense[j].AID && m_BattleReportInfo.before_defense[i].userid == m_BattleReportInfo.after_defense[j].userid)
                {
                    tempInfo.AID = m_BattleReportInfo.after_defense[j].AID;
                    tempInfo.ACount = m_BattleReportInfo.after_defense[j].ACount;
                    tempInfo.hurtCont = m_BattleReportInfo.after_defense[j].hurtCont;
                    tempInfo.DeadCont = m_BattleReportInfo.after_defense[j].DeadCont;
                }
            }
            Dic_D_Army_info[m_BattleReportInfo.before_defense[i].userid].Add(tempInfo);
        }


        Init_Army();
    }


    /// <summary>
    /// Fills the shared description label for each player, then clones a block. All attacker blocks
    /// are added before any defender block.
    /// </summary>
    void Init_Army()
    {
        foreach (var dic_Army in Dic_Army_info)
        {
            // The report's own attacker is named from attack_player_name; anyone else is looked up
            // by id in A_member_list. If no member matches, the label keeps its previous text.
            if (m_BattleReportInfo.attack_user_id == dic_Army.Key)
            {
                m_lbl_des.text = string.Format(I18N.T("ui_report_15"), m_BattleReportInfo.attack_player_name);
            }
            else
            {
                for (int i = 0; i < m_BattleReportInfo.A_member_list.Count; i++)
                {
                    if (m_BattleReportInfo.A_member_list[i]._id == dic_Army.Key)
                    {
                        m_lbl_des.text = string.Format(I18N.T("ui_report_15"), m_BattleReportInfo.A_member_list[i]._Name);
                        break;
                    }
                }
            }

            // When battletype is 7, this overrides the name set above with the value
            // Get_Barbarian_camp_Name returns for attack_user_id.
            if (m_BattleReportInfo.battletype == 7)
            {
                m_lbl_des.text = FGetTableValue.Get_Barbarian_camp_Name(m_BattleReportInfo.attack_user_id.ToString());
            }

            // m_lbl_des sits on the m_Item template, so the text set above is copied into the
            // clone made here.
            Init_Army_Item(dic_Army.Value);
        }

        // Defenders are named the same way: the main defender from the report, the others from
        // the defenders' member list.
        foreach (var dic_Army in Dic_D_Army_info)
        {
            if (m_BattleReportInfo.defense_user_id == dic_Army.Key)
            {
                m_lbl_des.text = string.Format(I18N.T("ui_report_15_1"), m_BattleReportInfo.defense_user_name);
            }
            else
            {
                for (int i = 0; i < m_BattleReportInfo.D_member_list.Count; i++)
                {
                    if (m_BattleReportInfo.D_member_list[i]._id == dic_Army.Key)
                    {
                        m_lbl_des.text = string.Format(I18N.T("ui_report_15_1"), m_BattleReportInfo.D_member_list[i]._Name);
                        break;
                    }
                }
            }
            Init_Army_Item(dic_Army.Value);
        }
    }

    /// <summary>
    /// Clones the block template and fills one row per troop. The background gets one extra row for
    /// the header, so 3 troops give 40 * (3 + 1) = 160 pixels.
    /// </summary>
    void Init_Army_Item(List<Army_Info> _info)
    {
        GameObject go = Instantiate(m_Item) as GameObject;
        UIGrid _Grid = go.transform.FindChild("ArmyGrid").GetComponent<UIGrid>();
        UIWidget bg = go.transform.FindChild("Spr_bg").GetComponent<UIWidget>();

        bg.height = m_item_height * (_info.Count + 1);

        for (int i = 0; i < _info.Count; i++)
        {
            Init_Count_Item(_info[i], _Grid);
        }

        // Rows were added in this call, so the inner grid is flagged to lay them out again.
        _Grid.repositionNow = true;

        List_Item.Add(go);
        UIUsefulTool.SetGridChild(go, m_Grid, true);
        UIWidget w = go.GetComponent<UIWidget>();
        // The first block has no anchor; each later block's top anchor is set to the previous
        // block's transform with offsets 0 and -10.
        if ( list_cout > 0)
        {
            w.topAnchor.Set(List_Item[list_cout - 1].transform, 0, -10);
        }
        list_cout++;
    }

    /// <summary>
    /// Writes the troop name (AID looked up in fight_arms) and its three counts, formatted with
    /// thousands separators, onto the template labels. It then clones the template, so the clone
    /// carries these values. The next call overwrites the template.
    /// </summary>
    void Init_Count_Item(Army_Info _info, UIGrid _Grid)
    {
        m_lbl_CountName.text = I18N.T(ConfigMgr.Instance.getValue(_info.AID, "key_name", "fight_arms"));
        m_lbl_CountCont0.text = _info.ACount.ToString("N0");
        m_lbl_CountCont1.text = _info.hurtCont.ToString("N0");
        m_lbl_CountCont2.text = _info.DeadCont.ToString("N0");

        GameObject go = Instantiate(m_CountItem) as GameObject;

        UIUsefulTool.SetGridChild(go, _Grid.transform, true);
    }

    /// <summary>
    /// Back button and ClickReturnBack both end here: the battle report page is shown again before
    /// this page closes.
    /// </summary>
    void OnClosePanel(GameObject go)
    {
        UIMgr.Instance.Show(EUIPage.UI_BattleReport);
        Close();
    }
}
