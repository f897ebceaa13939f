/*
 * Shows the weekly contribution ranking passed in as open data, with one row per member numbered
 * by position. The bottom bar shows the player's weekly contribution from UserData at once. After
 * the rows are built, the panel asks for the player's own weekly rank, and Event_Init_My_Rank
 * writes it into the label when a DONATE_SCORE event comes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Weekly contribution ranking of the alliance members, with the player's own place and weekly
/// contribution.
/// </summary>
public class UIAlliance_ranking : UIBase
{
    private readonly string UIAssetName = "Alliance_rankingUI";

    /// <summary>
    /// Kept as a field because the rank arrives later, through the event.
    /// </summary>
    private UILabel m_lbl_My_Rank;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_SCORE, Event_Init_My_Rank);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_SCORE, Event_Init_My_Rank);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        List<Alliance_Donate_Randking_info> list = m_Data as List<Alliance_Donate_Randking_info>;
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("union_12");
        m_lbl_My_Rank = getElement<UILabel>("Bottom/Lbl_rank");
        // "{1:N0}" groups the contribution's digits, e.g. 4500 shows as 4,500 under a culture that
        // uses commas.
        getElement<UILabel>("Bottom/Lbl_contribution").text = string.Format("{0} {1:N0}", I18N.T("union_11"), DataMgr.Instance.UserData.Alliance_Conri_TWeek);
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");

        UIGrid _grid = getElement<UIGrid>("DragPanel/Grid");
        GameObject _template = getChild("Item").gameObject;
        _grid.transform.RemoveAllChild();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject _item = Instantiate(_template) as GameObject;
            // The rank is the position plus one, so the first entry shows 1.
            getElement<UILabel>(_item.transform, "Lbl_rank").text = (i + 1).ToString();
            getElement<UILabel>(_item.transform, "Lbl_name").text = list[i].name;
            getElement<UILabel>(_item.transform, "Lbl_num").text = list[i].scores.ToString("N0");
            UIUsefulTool.SetGridChild(_item, _grid.transform);
        }
        _grid.repositionNow = true;

        // Sent last; the label that the reply event fills was already found above.
        NetMgr.Instance.NetMsgAllianceCastle.Self_Order_Rank_Request(Oreder_Type.oreder_type_week_contribute, 0);
    }

    void Event_Init_My_Rank(CoreEvent<int> e)
    {
        // The translated text is the format string, so its placeholder receives the rank, followed
        // by a space.
        m_lbl_My_Rank.text = string.Format(I18N.T("union_93") + " ", e.Data);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_lbl_My_Rank = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
