/*
 * Shows one donation category. The category item id comes from the shared
 * AlliaCasDataMgr.Donate_Show_Id, while the open data carries the ranking list. fillContent builds
 * the tab 1 ranking, shows tab 1 and asks for the player's own rank; Event_Init_My_Rank writes
 * that rank into m_lbl_My_Rank when a DONATE_HISTORY event comes. The tab 2 log is asked for only
 * the first time tab 2 is shown, and Event_Init_Log builds its rows from the DONATE_LOG event
 * data. m_Log_Asked is set once and is not cleared by fillContent or Dispose.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Popup of one donation category (item 101 to 109, AlliaCasDataMgr.Donate_Show_Id): tab 1 the
/// ranking it opens with and the player's own place, tab 2 the donation log of the category.
/// </summary>
public class UIAlliance_pop_Donate : UIBase
{
    private readonly string UIAssetName = "Alliance_pop_Donate";

    /// <summary>
    /// Category item id, which gives the title, the rank request's order type and the log type.
    /// </summary>
    private uint m_Id;
    private GameObject m_Tab1;
    private GameObject m_Tab2;
    private UILabel m_lbl_My_Rank;
    /// <summary>
    /// Keeps the log request to a single one for this instance.
    /// </summary>
    private bool m_Log_Asked;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_HISTORY, Event_Init_My_Rank);
        EventMgr.Instance.AddEventListener<List<Alliance_Donate_Log_info>>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_LOG, Event_Init_Log);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_HISTORY, Event_Init_My_Rank);
        EventMgr.Instance.RemoveEventListener<List<Alliance_Donate_Log_info>>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_LOG, Event_Init_Log);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        // Donate_Show_Id must be set before the popup opens; the open data says nothing about the
        // category.
        m_Id = DataMgr.Instance.AlliaCasDataMgr.Donate_Show_Id;
        List<Alliance_Donate_Randking_info> list = m_Data as List<Alliance_Donate_Randking_info>;

        getElement<UILabel>("Bg/lbl_Title").text = I18N.T(FGetTableValue.Get_item_bag_Str(m_Id, "key_name"));
        m_Tab1 = getChild("Tab1_Panel").gameObject;
        m_Tab2 = getChild("Tab2_Panel").gameObject;
        m_lbl_My_Rank = getElement<UILabel>("Tab1_Panel/Lbl_my_rank");
        setButton_OneClickEvent(getElement<UIButton>("Bg_black"), this, "Btn_ClosePanel");
        setButton_OneClickEvent(getElement<UIButton>("Tab_1"), this, "Btn_Tab", 1);
        setButton_OneClickEvent(getElement<UIButton>("Tab_2"), this, "Btn_Tab", 2);

        UIGrid _grid = getElement<UIGrid>("Tab1_Panel/DragPanel/Grid");
        GameObject _template = getChild("Tab1_Panel/Item").gameObject;
        _grid.transform.RemoveAllChild();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject _item = Instantiate(_template) as GameObject;
            // The shown rank is the list position plus one, so the order of the received list is
            // the ranking.
            getElement<UILabel>(_item.transform, "Lbl_rank").text = (i + 1).ToString();
            getElement<UILabel>(_item.transform, "Lbl_name").text = list[i].name;
            // "N0" groups digits with no decimals, e.g. 12345 shows as 12,345 under a culture that
            // uses commas.
            getElement<UILabel>(_item.transform, "Lbl_num").text = list[i].scores.ToString("N0");
            UIUsefulTool.SetGridChild(_item, _grid.transform);
        }
        _grid.repositionNow = true;

        // Runs after m_Tab1 and m_Tab2 are assigned, because Btn_Tab dereferences them.
        Btn_Tab(1);
        NetMgr.Instance.NetMsgAllianceCastle.Self_Order_Rank_Request(DataMgr.Instance.AlliaCasDataMgr.Get_Oreder_Type_By_Id(m_Id), 1);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_Tab1 = null;
        m_Tab2 = null;
        m_lbl_My_Rank = null;
        base.Dispose();
    }

    void Event_Init_My_Rank(CoreEvent<int> e)
    {
        // The translated text is used as the format string, so its placeholder receives e.Data; a
        // space is appended after it.
        m_lbl_My_Rank.text = string.Format(I18N.T("union_93") + " ", e.Data);
    }

    void Event_Init_Log(CoreEvent<List<Alliance_Donate_Log_info>> e)
    {
        UIGrid _grid = getElement<UIGrid>("Tab2_Panel/DragPanel/Grid");
        GameObject _template = getChild("Tab2_Panel/Item").gameObject;
        // Cleared each time, so a repeated log event replaces the rows instead of adding to them.
        _grid.transform.RemoveAllChild();
        for (int i = 0; i < e.Data.Count; i++)
        {
            GameObject _item = Instantiate(_template) as GameObject;
            getElement<UILabel>(_item.transform, "Lbl_name").text = e.Data[i].role_name;
            getElement<UILabel>(_item.transform, "Lbl_num").text = e.Data[i].config_num.ToString("N0");
            getElement<UILabel>(_item.transform, "Lbl_time").text = DateTimeUtil.GetServerTime(e.Data[i].log_time.ToString()).ToString("yyyy-MM-dd HH:mm");
            UIUsefulTool.SetGridChild(_item, _grid.transform);
        }
        _grid.repositionNow = true;
    }

    /// <summary>
    /// The log is asked for the first time tab 2 is shown; log types run 1 to 9 for items 101 to 109.
    /// </summary>
    public void Btn_Tab(int _tab)
    {
        m_Tab1.SetActive(_tab == 1);
        m_Tab2.SetActive(_tab == 2);
        if (_tab == 2 && !m_Log_Asked)
        {
            m_Log_Asked = true;
            // The log type is the item id minus 100, e.g. item 103 gives Log_Type 3.
            NetMgr.Instance.NetMsgAllianceCastle.Donate_Log_List_Request((Log_Type)(m_Id - 100));
        }
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
