/*
 * Lists the alliance's members, other than the player, as candidates to receive the leadership.
 * fillContent hides the management page and requests the member list. The EID_Set_Member_Panel
 * event then fills m_List from LeagueData.Temp_LeagueMemberData, sorts it and builds one row per
 * entry. Each row's button carries its index into m_List, which Btn_Select uses to open the
 * transfer popup with that member.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handing over the leadership: the alliance's members other than the player, by rank; picking
/// one opens the transfer popup for that member.
/// </summary>
public class UIAlliance_Abdicate : UIBase
{
    private readonly string UIAssetName = "Alliance_AbdicateUI";

    /// <summary>
    /// Members in the same order as the grid rows; the row buttons hold indexes into this list, so
    /// its order must match the rows.
    /// </summary>
    private List<league_member_data> m_List = new List<league_member_data>();
    private GameObject m_Item;
    private UIGrid m_Grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EID_Set_Member_Panel, Event_Set_Member);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EID_Set_Member_Panel, Event_Set_Member);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        UIMgr.Instance.Hide(EUIPage.UI_AllianceManger);
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("alliance_administration_10");
        m_Item = getChild("Item").gameObject;
        m_Grid = getElement<UIGrid>("DragPanel/Grid");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        // The rows are built only when the reply's member event arrives, not here.
        NetMgr.Instance.UINetAlliaceMsg.Get_LeagueMember_List_Request(DataMgr.Instance.LeagueData.SelfLeagueID, 1);
    }

    void Event_Set_Member(CoreEvent<bool> e)
    {
        // The list and the grid are both cleared first, so the indexes stay in step when the event
        // fires again.
        m_List.Clear();
        m_Grid.transform.RemoveAllChild();
        List<league_member_data> list = DataMgr.Instance.LeagueData.Temp_LeagueMemberData;
        for (int i = 0; i < list.Count; i++)
        {
            // The player is left out.
            if (list[i].userId == DataMgr.Instance.UserData.UserID)
                continue;
            m_List.Add(list[i]);
        }
        // Sorts by rank, highest first, by comparing b to a. For example, ranks 2, 4, 3 become 4,
        // 3, 2.
        m_List.Sort((a, b) => b.leagueRank.CompareTo(a.leagueRank));
        for (int i = 0; i < m_List.Count; i++)
        {
            GameObject _item = Instantiate(m_Item) as GameObject;
            getElement<UILabel>(_item.transform, "Lbl_name").text = string.Format("R{0} {1}", m_List[i].leagueRank, m_List[i].name);
            getElement<UILabel>(_item.transform, "Lbl_power").text = m_List[i].fighting.ToPermil();
            getElement<UISprite>(_item.transform, "Icon").spriteName = ((uint)m_List[i].iconId).Get_Player_Avatar_Info("icon");
            // The bound value is the member's index in the sorted m_List.
            setButtonClickEvent(getElement<UIButton>(_item.transform, "Btn_Select"), this, "Btn_Select", i);
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        m_Grid.repositionNow = true;
    }

    public void Btn_Select(int _index)
    {
        UIMgr.Instance.Open(EUIPage.UI_Alliance_TransferPOP, m_List[_index]);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        // Brings back the management page hidden in fillContent.
        UIMgr.Instance.Show(EUIPage.UI_AllianceManger);
        m_List = null;
        m_Item = null;
        m_Grid = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
