/*
 * Lists the aid armies stationed with the player and lets the user ask the server to send them all
 * back. Each sending player gets one foldable entry, with a row for each unit type, and the summed
 * count is shown against the castle's aid capacity. Open loads the "EmbassyUI" asset, and
 * fillContent takes the list from m_Data. Init binds the template objects before Init_Army_Item
 * clones them, so Init must run first. Each clone's UIEmbassy_Item sits in List_Items at the index
 * its title button passes to Fold_Item, which toggles that entry using the stored pos_offset.
 */
using System.Collections.Generic;

using UnityEngine;

using proto.new_message;

public class UIEmbassy : UIBase
{
    /// <summary>
    /// Running sum of Total_Num over all entries, filled by Init_Army_Item; it feeds the capacity
    /// label and disables the send-back button when it stays 0.
    /// </summary>
    private int m_T_Count;

    /// <summary>
    /// Background height of a collapsed entry; an expanded entry adds pos_offset, e.g. 60 + 96 =
    /// 156 for three unit rows.
    /// </summary>
    private const int m_bg_Min_Height = 60;
    /// <summary>
    /// Local y of the Total block when collapsed; expanding moves it down by pos_offset, e.g. -90 -
    /// 96 = -186.
    /// </summary>
    private const float m_Total_Min_Y = -90;
    /// <summary>
    /// Height reserved per unit row; pos_offset is this times the row count, so 3 rows give 96.
    /// </summary>
    private const int army_item_height = 32;

    private Transform m_T_Grid;
    /// <summary>
    /// Template entry and its labels: Init_Army_Item writes one player's values into them and then
    /// clones the template, so each copy carries those values.
    /// </summary>
    private Transform m_Item;
    private UILabel m_lbl_Name;
    private UISprite m_spr_Rank;
    private UILabel m_item_Total_Num;
    /// <summary>
    /// Template unit row, filled and cloned the same way by Init_Detial_Army.
    /// </summary>
    private Transform m_Army_item;
    private UILabel m_Army_Name;
    private UILabel m_Army_Num;
    private UIButton Btn_repatriate;

    private readonly string UIAssetName = "EmbassyUI";

    private List<Player_AidArmy> m_info = new List<Player_AidArmy>();
    /// <summary>
    /// Per-entry handles, kept in the same order as m_info so the index Fold_Item receives finds
    /// the right entry.
    /// </summary>
    private List<UIEmbassy_Item> List_Items = new List<UIEmbassy_Item>();

    public UIEmbassy()
        : base()
    { }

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
        // The caller must pass a List<Player_AidArmy> as data, since Init_Army_Item iterates it.
        m_info = m_Data as List<Player_AidArmy>;

        Init();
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
        m_info = null;
        m_T_Grid = null;
        m_Item = null;
        m_lbl_Name = null;
        m_spr_Rank = null;
        m_item_Total_Num = null;
        m_Army_item = null;
        m_Army_Name = null;
        m_Army_Num = null;
        List_Items = null;
        Btn_repatriate = null;

        base.Dispose();
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

#region Init_EmbassyUI
    private void Init()
    {
        getElement<UILabel>("Top_title/Bg/lbl_Title").text = I18N.T("74");

        setButtonClickEvent(getElement<UIButton>("Top_title/Btn_Return"), this, "Btn_ClosePanel");

        m_T_Grid = getChild("Drag_panel/Panel/Grid");
        m_Item = getChild("Item");
        m_lbl_Name = getElement<UILabel>(m_Item, "Lbl_name");
        m_spr_Rank = getElement<UISprite>(m_Item, "Icon_Rank");
        getElement<UILabel>(m_Item, "Total/Lbl_Dis").text = I18N.T("union_battle_42");
        m_item_Total_Num = getElement<UILabel>(m_Item, "Total/Lbl_num");

        m_Army_item = getChild("Army");
        m_Army_Name = getElement<UILabel>(m_Army_item, "Lbl_name");
        m_Army_Num = getElement<UILabel>(m_Army_item, "Lbl_num");

        // Kept as a field because Init_Army_Item may disable it once the total is known.
        Btn_repatriate = getElement<UIButton>("Bottom_Btn/Btn_dissolution");
        getElement<UILabel>(Btn_repatriate.transform, "Lbl_War").text = I18N.T("union_battle_43");

        setButtonClickEvent(Btn_repatriate, this, "Btn_Dissolution");

        Init_Army_Item();
    }

    private void Init_Army_Item()
    {
        for (int i = 0; i < m_info.Count; i++)
        {
            m_lbl_Name.text = m_info[i].player_name;
            m_spr_Rank.spriteName = string.Format("Spr_LianMeng_{0}", m_info[i].league_Rank);
            m_item_Total_Num.text = m_info[i].Total_Num.ToString("N0");

            // Instantiate copies the template with the texts and sprite just written, so the
            // template's state at this moment defines the new entry.
            GameObject _item = Instantiate(m_Item.gameObject) as GameObject;

            UIGrid _grid = getElement<UIGrid>(_item.transform, "Grid");

            UIWidget _widget = _item.transform.GetComponent<UIWidget>();

            UISprite _item_Bg = getElement<UISprite>(_item.transform, "Bg");
            UISprite _item_Btn = getElement<UISprite>(_item.transform, "Btn_Open");
            GameObject _item_Total = _item.transform.FindChild("Total").gameObject;

            // The loop index is bound as the click argument, so a click on this title folds
            // List_Items[i].
            setButtonClickEvent(getElement<UIButton>(_item.transform, "Bg_title"), this, "Fold_Item", i);

            Init_Detial_Army(m_info[i].aid_list, _grid);

            UIUsefulTool.SetGridChild(_item, m_T_Grid);

            // The first entry is placed by the grid alone; each later one has its top anchor tied
            // to the previous entry's transform, with zero relative and absolute offsets.
            if (i > 0)
            {
                _widget.topAnchor.Set(List_Items[i - 1].m_GO.transform, 0, 0);
            }        

            UIEmbassy_Item emba_item = new UIEmbassy_Item(_item, _grid, _widget, _item_Bg, _item_Btn, _item_Total);
            // Extra height the entry needs when open, e.g. 3 unit types × 32 = 96.
            emba_item.pos_offset = army_item_height * m_info[i].aid_list.Count;
            List_Items.Add(emba_item);
            m_T_Count += m_info[i].Total_Num;
        }
        int _EmbassLevel = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_embassy).BuildLv;
        getElement<UILabel>("Top_info/Info/Bar_left/Lbl_num").text = string.Format("{0:N0}/{1:N0}", m_T_Count, DataMgr.Instance.GetCurCastleInfo().MAX_AID_CAP);


        // With nothing stationed there is nothing to send back, so the button is disabled.
        if (m_T_Count == 0)
        {
            Btn_repatriate.isEnabled = false;
        }
    }

    private void Init_Detial_Army(List<Army_Info> ainfos, UIGrid _Grid)
    {
        for (int i = 0; i < ainfos.Count; i++)
        {
            m_Army_Name.text = I18N.T(ConfigMgr.Instance.getValue(ainfos[i].AID, "key_name", "fight_arms"));
            m_Army_Num.text = ainfos[i].ACount.ToString("N0");

            GameObject _item_Army = Instantiate(m_Army_item.gameObject) as GameObject;

            UIUsefulTool.SetGridChild(_item_Army, _Grid.transform);
        }

        // Asks the grid to lay out the newly added rows on its next update.
        _Grid.repositionNow = true;
    }

    private void Fold_Item(int _Num)
    {
        // Item_Opend starts false, so the first click takes the else branch and expands the entry.
        if (List_Items[_Num].Item_Opend)
        {
            List_Items[_Num].m_Item_Bg.height = m_bg_Min_Height;
            List_Items[_Num].m_spr_Btn.spriteName = "Spr_LianMengChengYuan_JianTou2";
            List_Items[_Num].m_item_Total.transform.localPosition = new Vector3(0, m_Total_Min_Y, 0);
        }
        else
        {
            List_Items[_Num].m_Item_Bg.height = m_bg_Min_Height + List_Items[_Num].pos_offset;
            List_Items[_Num].m_spr_Btn.spriteName = "Spr_LianMengChengYuan_JianTou";
            List_Items[_Num].m_item_Total.transform.localPosition = new Vector3(0, m_Total_Min_Y - List_Items[_Num].pos_offset, 0);
        }

        // Reads the state before the flip below, so the unit grid becomes visible when expanding
        // and hidden when collapsing; swapping these two lines would invert that.
        List_Items[_Num].m_Item_Grid.gameObject.SetActive(!List_Items[_Num].Item_Opend);
        List_Items[_Num].Item_Opend = !List_Items[_Num].Item_Opend;        
    }

    private void Btn_Dissolution(GameObject go)
    {
        UIMgr.Instance.PopupDialog(ButtonOnCallback, 
            I18N.T("alliance_administration_11_1"),
            I18N.T("research_17"),
            I18N.T("research_16"),
            I18N.T("union_battle_44"));
    }

    private void ButtonOnCallback(int ret)
    {
        // Only a result of 1 sends the request; any other dialog result leaves the armies in
        // place.
        if (ret == 1)
        {
            NetMgr.Instance.UINetCastleMsg.Aid_Army_All_Repatriate_Request();
        }
    }
    private void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
#endregion
}

/// <summary>
/// Bundles one cloned entry's widgets with its fold state and pos_offset, which the constructor
/// leaves at false and 0 until Init_Army_Item sets the offset.
/// </summary>
public class UIEmbassy_Item
{
    public GameObject m_GO;
    public UIGrid m_Item_Grid;
    public UIWidget m_Item_Widget;
    public UISprite m_Item_Bg;
    public UISprite m_spr_Btn;
    public GameObject m_item_Total;
    public bool Item_Opend;
    public int pos_offset;

    public UIEmbassy_Item(GameObject _go, UIGrid _grid, UIWidget _widget, UISprite _bg, UISprite _btn, GameObject _total)
    {
        m_GO = _go;
        m_Item_Grid = _grid;
        m_Item_Widget = _widget;
        m_Item_Bg = _bg;
        m_spr_Btn = _btn;

        m_item_Total = _total;
    }
}
