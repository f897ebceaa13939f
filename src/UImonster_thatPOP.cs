/*
 * Builds an info popup whose content depends on an integer type passed as open data: 0 monster, 1
 * the Manzu layout, 2 the Holy layout, 3 world boss. After setup, it finds shared template rows
 * and branches to one builder per type. Each builder writes localized text into a hidden template,
 * clones it, and parents the clone under a UITable or UIGrid before asking that container to
 * reposition. Closing, by return key or the background mask, always goes through OnReturn.
 */
using UnityEngine;
using System.Collections.Generic;

public class UImonster_thatPOP : UIBase
{
    readonly string UIAssetName = "monster_thatPOP";
    /// <summary>
    /// Popup variant read from m_Data in fillContent; values outside 0 to 3 build no rows.
    /// </summary>
    int m_Type;
    UIPanel m_Panel;
    UIWidget m_Drag_Widget;
    UIGrid m_Grid;
    UILabel m_Title;
    GameObject m_Dis_Item,m_Dis_ItemTable;
    UILabel m_lbl_dis,m_lbl_dis_Table;
    /// <summary>
    /// Grid row height, used by the table-based layouts to shrink the backgrounds by exactly one
    /// row.
    /// </summary>
    int m_cellHeight;
    UITable uiTable;
    public override void ClickReturnBack()
    {
        OnReturn(null);               
    }
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // The prefab named by UIAssetName is loaded from the "ui.ab" bundle, and onLoadRes
        // receives the loaded objects.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }
    protected override void addEventListener()
    { }
    protected override void fillContent()
    {
        // m_Data must hold a boxed int, because unboxing anything else, null included, throws
        // here.
        m_Type = (int)m_Data;
        InitPage();
    }
    protected override void handleLanguage()
    { }
    protected override void removeEventListener()
    { }
    protected override void afterFillContent()
    { }
    public override void Dispose()
    {
        base.Dispose();
    }
    public void InitPage()
    {
        m_Panel = getElement<UIPanel>("Mid_info/Lbl_all/DargPanel/Panel");
        m_Drag_Widget = getElement<UIWidget>("Mid_info/Lbl_all/DargPanel/Drag");
        m_Grid = getElement<UIGrid>(m_Panel.transform, "Grid");
        m_Title = getElement<UILabel>("Mid_info/Lbl_all/Title_Item");
        m_Dis_Item = getChild("Mid_info/Lbl_all/Dis_Item").gameObject;
        m_Dis_ItemTable = getChild("Mid_info/Lbl_all/Dis_ItemTable").gameObject;
        m_lbl_dis = getElement<UILabel>(m_Dis_Item.transform, "Label");
        m_lbl_dis_Table = getElement<UILabel>(m_Dis_ItemTable.transform, "Label");
        // Cached before any builder runs, because the table-based builders subtract it from the
        // background heights.
        m_cellHeight = (int)m_Grid.cellHeight;
        uiTable = getElement<UITable>(m_Panel.transform, "uiTable");
        setButtonClickEvent(getChild("BG_mask").GetComponent<UIButton>(), this, "OnReturn");
        if(m_Type==0)
        {         
            Init_MonsterType();
         }
         else if (m_Type == 1)
        {
            Init_ManzuType();
        }
        else if (m_Type == 2)
        {
            Init_HolyType();
        }
        else if (m_Type == 3)
        {
            Init_WorldBossType();
        }
    }
    void Init_MonsterType()
    {
        // Text and the table are used, and the background and box each lose one grid cell of
        // height, for example 60 pixels if cellHeight is 60.
        getElement<UILabel>("bg_pop/Lbl_title").text = I18N.T("monster_info_1");
        getElement<UILabel>(m_Panel.transform, "Top_title").text = I18N.T("monster_info_2");
        getElement<UISprite>("bg_pop").height -= m_cellHeight;
        getElement<UISprite>("Mid_info/Bg_box").height -= m_cellHeight;
        for (int i = 0; i < 4; i++)
        {
            // The template label is written before cloning so each clone keeps its own text: keys
            // monster_info_3 through monster_info_6.
            m_lbl_dis_Table.text =I18N.T( string.Format("monster_info_{0}",(i+3)));
            GameObject item = GameObject.Instantiate(m_Dis_ItemTable) as GameObject;
            item.SetGridChild(uiTable.transform, true);
        }
        // One reposition after all four clones lays them out in a single pass.
        uiTable.repositionNow = true;
    }
    void Init_HolyType()
    {
        getElement<UILabel>("bg_pop/Lbl_title").text = I18N.T("relic_info_1");
        getElement<UILabel>(m_Panel.transform, "Top_title").text = I18N.T("relic_info_2");
        getElement<UISprite>("bg_pop").height -= m_cellHeight;
        getElement<UISprite>("Mid_info/Bg_box").height -= m_cellHeight;
        for (int i = 0; i < 3; i++)
        {
            // Three clones with keys relic_info_3 through relic_info_5.
            m_lbl_dis_Table.text = I18N.T(string.Format("relic_info_{0}", (i+3)));
            GameObject item = GameObject.Instantiate(m_Dis_ItemTable) as GameObject;
            item.SetGridChild(uiTable.transform, true);
        }
        uiTable.repositionNow = true;
    }
    void Init_ManzuType()
    {
        getElement<UILabel>("bg_pop/Lbl_title").text = I18N.T("barbarian_info_1");
        // The grid replaces the top title, so the grid is moved up to y 60.
        m_Panel.transform.FindChild("Top_title").gameObject.SetActive(false);
        m_Grid.transform.localPosition= new Vector3(0, 60, 0);
        m_Title.text= I18N.T("barbarian_info_2");
        // The title template is reused: its text changes before each clone, so it ends holding
        // barbarian_info_6.
        GameObject item_Title = GameObject.Instantiate(m_Title.gameObject) as GameObject;
        item_Title.SetGridChild(m_Grid.transform, true);
        for (int i = 0; i <3; i++)
        {
            // First group uses keys barbarian_info_3 to barbarian_info_5; barbarian_info_6 is the
            // second heading.
            m_lbl_dis.text = I18N.T(string.Format("barbarian_info_{0}", (i + 3)));
            GameObject item = GameObject.Instantiate(m_Dis_Item) as GameObject;
            item.SetGridChild(m_Grid.transform, true);
        }
        m_Title.text = I18N.T("barbarian_info_6");
        item_Title = GameObject.Instantiate(m_Title.gameObject) as GameObject;
        item_Title.SetGridChild(m_Grid.transform, true);
        for (int i = 0; i < 3; i++)
        {
            // Second group uses keys barbarian_info_7 to barbarian_info_9.
            m_lbl_dis.text = I18N.T(string.Format("barbarian_info_{0}", (i + 7)));
            GameObject item = GameObject.Instantiate(m_Dis_Item) as GameObject;
            item.SetGridChild(m_Grid.transform, true);
        }
        m_Grid.repositionNow = true;

    }
    void Init_WorldBossType()
    {
        getElement<UILabel>("bg_pop/Lbl_title").text = I18N.T("world_boss_rule_1");
        m_Panel.transform.FindChild("Top_title").gameObject.SetActive(false);
        m_Grid.transform.localPosition = new Vector3(0, 60, 0);
        m_Title.text = I18N.T("world_boss_rule_8");
        GameObject item_Title = GameObject.Instantiate(m_Title.gameObject) as GameObject;
        item_Title.SetGridChild(m_Grid.transform, true);
        for (int i = 0; i < 2; i++)
        {
            // Keys world_boss_rule_2 and world_boss_rule_3; the second loop adds 4 to 7 under
            // heading 9.
            m_lbl_dis.text = I18N.T(string.Format("world_boss_rule_{0}", (i + 2)));
            GameObject item = GameObject.Instantiate(m_Dis_Item) as GameObject;
            item.SetGridChild(m_Grid.transform, true);
        }

        m_Title.text = I18N.T("world_boss_rule_9");
        item_Title = GameObject.Instantiate(m_Title.gameObject) as GameObject;
        item_Title.SetGridChild(m_Grid.transform, true);
        for (int i = 0; i < 4; i++)
        {
            m_lbl_dis.text = I18N.T(string.Format("world_boss_rule_{0}", (i + 4)));
            GameObject item = GameObject.Instantiate(m_Dis_Item) as GameObject;
            item.SetGridChild(m_Grid.transform, true);
        }

        m_Grid.repositionNow = true;

        Transform t = UIMgr.Instance.GetPage(EUIPage.UI_monster_thatPOP).UIGo.transform;
        Vector3 pos = t.localPosition;
        // The page root is pushed to z = -500 and its x and y are kept; only this type does it.
        t.localPosition = new Vector3(pos.x, pos.y, -500);
    }
    void OnReturn(GameObject go)
    {
        // Raised on every close, whatever m_Type is, and before Close.
        EventSysteam.Raise_OnShowWorldBossModel();
        Close();
    }
}
